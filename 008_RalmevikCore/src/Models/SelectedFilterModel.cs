/*
 * Pairs a selected filter's name with its id, as public fields.
 */
namespace Ralmevik.Core.Models {
    public class SelectedFilterModel {
        public string FilterName;
        public string Id;
    }
}
