/*
 * Receives the scene lifecycle callbacks under their exported UIKit selectors. Every body is
 * empty, so connecting, activating, backgrounding and disconnecting a scene run no app code here.
 */
using MvvmCross.Platforms.Ios.Core;
using UIKit;
using Foundation;
using Ralmevik.Core;
using MvvmCross;
using MvvmCross.Platforms.Ios.Presenters;
namespace Ralmevik.iOS;

[Register(nameof(SceneDelegate))]
public class SceneDelegate : UIResponder, IUIWindowSceneDelegate
{
    /// <summary>
    /// Exposed under the window selector so UIKit can get and set the scene's window. It stays null
    /// until one is assigned.
    /// </summary>
    [Export("window")]
    public UIWindow? Window { get; set; }

    [Export("scene:willConnectToSession:options:")]
    public void WillConnect(UIScene scene, UISceneSession session, UISceneConnectionOptions connectionOptions)
    {
    }

    [Export("sceneDidDisconnect:")]
    public void DidDisconnect(UIScene scene)
    {
    }

    [Export("sceneDidBecomeActive:")]
    public void DidBecomeActive(UIScene scene)
    {
    }

    [Export("sceneWillResignActive:")]
    public void WillResignActive(UIScene scene)
    {
    }

    [Export("sceneWillEnterForeground:")]
    public void WillEnterForeground(UIScene scene)
    {
    }

    [Export("sceneDidEnterBackground:")]
    public void DidEnterBackground(UIScene scene)
    {
    }
}
