/*
 * Envelope for a list of place predictions under the Predictions property.
 */
using System.Collections.Generic;

namespace Ralmevik.DTO.Google
{
    public class PlacePredictionsResult
    {
        public List<Prediction> Predictions { get; set; }
    }
}
