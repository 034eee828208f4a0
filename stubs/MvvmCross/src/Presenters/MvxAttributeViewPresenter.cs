// Stand-in for MvvmCross.Presenters (the attribute-driven presenter base that the platforms' presenters derive from), written from the project's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using MvvmCross.Exceptions;
using MvvmCross.Presenters.Attributes;
using MvvmCross.ViewModels;
using MvvmCross.Views;

namespace MvvmCross.Presenters
{
    /// <summary>
    /// Shows a request by the presentation attribute on the view registered for its view model:
    /// the view's first MvxBasePresentationAttribute (or the default one the platform makes)
    /// picks the show / close action registered for that attribute type in RegisterAttributeTypes.
    /// </summary>
    public abstract class MvxAttributeViewPresenter : MvxViewPresenter
    {
        private IMvxViewModelTypeFinder _viewModelTypeFinder;
        private IMvxViewsContainer _viewsContainer;
        private Dictionary<Type, MvxPresentationAttributeAction> _attributeTypesActionsDictionary;

        public virtual IMvxViewModelTypeFinder ViewModelTypeFinder
        {
            get => _viewModelTypeFinder ??= Mvx.IoCProvider.TryResolve<IMvxViewModelTypeFinder>(out var finder) ? finder : new MvxViewModelTypeFinder();
            set => _viewModelTypeFinder = value;
        }

        public virtual IMvxViewsContainer ViewsContainer
        {
            get => _viewsContainer ??= Mvx.IoCProvider.Resolve<IMvxViewsContainer>();
            set => _viewsContainer = value;
        }

        public virtual IDictionary<Type, MvxPresentationAttributeAction> AttributeTypesToActionsDictionary
        {
            get
            {
                if (_attributeTypesActionsDictionary == null)
                {
                    _attributeTypesActionsDictionary = new Dictionary<Type, MvxPresentationAttributeAction>();
                    RegisterAttributeTypes();
                }
                return _attributeTypesActionsDictionary;
            }
        }

        /// <summary>Fills AttributeTypesToActionsDictionary with the platform's attribute types.</summary>
        public abstract void RegisterAttributeTypes();

        /// <summary>The attribute used for a view that carries none.</summary>
        public abstract MvxBasePresentationAttribute CreatePresentationAttribute(Type viewModelType, Type viewType);

        public virtual MvxBasePresentationAttribute GetPresentationAttribute(MvxViewModelRequest request)
        {
            // This stub always takes the view's own attribute or the platform default, while
            // MvvmCross first lets a view model that implements IMvxOverridePresentationAttribute
            // supply the attribute.
            var viewType = ViewsContainer.GetViewType(request.ViewModelType);
            var attribute = viewType.GetCustomAttributes<MvxBasePresentationAttribute>(true).FirstOrDefault()
                            ?? CreatePresentationAttribute(request.ViewModelType, viewType);
            attribute.ViewType ??= viewType;
            attribute.ViewModelType ??= request.ViewModelType;
            return attribute;
        }

        protected MvxPresentationAttributeAction GetPresentationAttributeAction(MvxViewModelRequest request, out MvxBasePresentationAttribute attribute)
        {
            attribute = GetPresentationAttribute(request);
            // This stub also accepts an action registered for a base class of the attribute, while
            // MvvmCross looks up only the attribute's exact type and throws when it is not
            // registered.
            for (var type = attribute.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                if (AttributeTypesToActionsDictionary.TryGetValue(type, out var action))
                    return action;
            }
            throw new MvxException("No presentation action registered for {0}", attribute.GetType().Name);
        }

        public override Task<bool> Show(MvxViewModelRequest request)
        {
            var action = GetPresentationAttributeAction(request, out var attribute);
            if (action.ShowAction == null)
                throw new MvxException("No show action for {0}", attribute.GetType().Name);
            return action.ShowAction(attribute.ViewType, attribute, request);
        }

        public override Task<bool> Close(IMvxViewModel viewModel)
        {
            var action = GetPresentationAttributeAction(new MvxViewModelInstanceRequest(viewModel), out var attribute);
            if (action.CloseAction == null)
                throw new MvxException("No close action for {0}", attribute.GetType().Name);
            return action.CloseAction(viewModel, attribute);
        }
    }
}
