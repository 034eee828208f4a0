// Imported by Views/Shop/ShopLandingViewController.cs, which takes nothing from it (the first
// commit declares it nowhere).
namespace Ralmevik.Core.ViewModels.Shop.Interfaces { }
