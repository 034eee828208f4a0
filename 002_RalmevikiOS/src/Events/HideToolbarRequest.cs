// Requests a screen sends for the app to carry out, and their outcome.
using System;

namespace Ralmevik.iOS.Events.OperationResults
{
    /// <summary>How a request went.</summary>
    public class RequestResult
    {
        public bool Succeeded { get; set; }
    }
}

namespace Ralmevik.iOS.Events.Requests
{
    /// <summary>Shows (false) or hides (true) the navigation toolbar.</summary>
    public class HideToolbarRequest
    {
        public bool HideToolbar { get; set; }

        public Action<Ralmevik.iOS.Events.OperationResults.RequestResult> ResultHandler { get; set; }
    }
}
