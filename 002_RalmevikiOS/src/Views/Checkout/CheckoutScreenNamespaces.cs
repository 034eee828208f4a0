// Namespaces the checkout and subscription screens import and take nothing from (the first
// commit declares them nowhere). Each holds no type; the importing files are named beside it.
// Views/Checkout/SubscriptionLoginViewController.cs
namespace Ralmevik.Core.Tools.Global { }
// Views/Checkout/AddressDialogViewController.cs
namespace Ralmevik.iOS.Views.Account.Cells { }
// Views/Checkout/MembershipConditionViewController.cs
namespace Ralmevik.Core.ViewModels.Navigation { }
// Views/Checkout/MembershipConditionViewController.cs
namespace Ralmevik.Core.ViewModels.Store { }
// Views/Checkout/MembershipConditionViewController.cs
namespace Ralmevik.iOS.View.Base.Navigation { }
// Views/Checkout/CustomerInfoDialogViewController.cs
namespace Ralmevik.iOS.View.Cells { }
// Views/Checkout/CheckoutPaymentViewController.cs
namespace Ralmevik.Core.Exceptions { }
// Views/Checkout/CheckoutPaymentViewController.cs
namespace Ralmevik.iOS.Views.BrickcizerCategory { }
