// Stand-in for MvvmCross.ViewModels (bundles, view-model requests, presentation hints), written from the project's callers.
using System;
using System.Collections.Generic;

namespace MvvmCross.ViewModels
{
    public interface IMvxBundle
    {
        IDictionary<string, string> Data { get; }
    }

    /// <summary>String key/value parameters of a request or a hint.</summary>
    public class MvxBundle : IMvxBundle
    {
        public MvxBundle()
            : this(new Dictionary<string, string>())
        {
        }

        public MvxBundle(IDictionary<string, string> data)
        {
            Data = data != null ? new Dictionary<string, string>(data) : new Dictionary<string, string>();
        }

        public IDictionary<string, string> Data { get; private set; }
    }

    /// <summary>What a presenter is asked to show: the view model type and its string parameters.</summary>
    public class MvxViewModelRequest
    {
        public MvxViewModelRequest()
        {
        }

        public MvxViewModelRequest(Type viewModelType)
        {
            ViewModelType = viewModelType;
        }

        public MvxViewModelRequest(Type viewModelType, IMvxBundle parameterBundle, IMvxBundle presentationBundle)
        {
            ViewModelType = viewModelType;
            ParameterValues = parameterBundle?.Data;
            PresentationValues = presentationBundle?.Data;
        }

        public Type ViewModelType { get; set; }
        public IDictionary<string, string> ParameterValues { get; set; }
        public IDictionary<string, string> PresentationValues { get; set; }

        public static MvxViewModelRequest GetDefaultRequest(Type viewModelType)
            => new MvxViewModelRequest(viewModelType, null, null);
    }

    /// <summary>A request for a view model that has already been made and prepared.</summary>
    public class MvxViewModelInstanceRequest : MvxViewModelRequest
    {
        public MvxViewModelInstanceRequest(Type viewModelType)
            : base(viewModelType)
        {
        }

        public MvxViewModelInstanceRequest(IMvxViewModel viewModelInstance)
            : base(viewModelInstance.GetType())
        {
            ViewModelInstance = viewModelInstance;
        }

        public IMvxViewModel ViewModelInstance { get; set; }
    }

    /// <summary>A request to a presenter other than show or close (pop, clear the back stack, ...).</summary>
    public class MvxPresentationHint
    {
        public MvxPresentationHint()
            : this(new MvxBundle())
        {
        }

        public MvxPresentationHint(MvxBundle body)
        {
            Body = body;
        }

        public MvxPresentationHint(IDictionary<string, string> hints)
            : this(new MvxBundle(hints))
        {
        }

        public MvxBundle Body { get; private set; }
    }
}
