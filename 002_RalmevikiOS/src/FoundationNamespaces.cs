// Namespaces the shared UIKit helpers import and take nothing from.
// Each holds no type; the importing files are named beside it.
// Tools/Extensions/UIKitExtensions.cs
namespace Ralmevik.iOS.CustomControls.StoreSearch { }
// Tools/Extensions/UIKitExtensions.cs
namespace Ralmevik.iOS.CustomControls.TrendComparison { }
// Tools/Extensions/UIKitExtensions.cs, Tools/Extensions/UIViewExtensions.cs
namespace Ralmevik.SAL.Abstract { }
// Tools/Extensions/UIKitExtensions.cs
namespace Ralmevik.SAL.SAL { }
// Tools/Extensions/UIViewExtensions.cs
namespace Ralmevik.Core.ViewModels.Session.MaintenanceReminders { }
// Tools/Extensions/UIViewExtensions.cs
namespace Ralmevik.Core.ViewModels.Session.Navigation { }
