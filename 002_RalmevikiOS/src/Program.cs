using UIKit;

class Program
{
    // This is the main entry point of the application.
    static void Main(string[] args)
    {
        // Passing null uses the default UIApplication class, with AppDelegate as the delegate.
        UIApplication.Main(args, null, typeof(Ralmevik.iOS.AppDelegate));
    }
}
