/*
 * A web view that storyboards and nibs can create under its registered name. Its write-only
 * FilePath setter reads the whole file as text and loads it as HTML with the app bundle as base
 * URL, so relative references resolve against bundle resources.
 */
using Foundation;
using System;
using System.IO;
using WebKit;
using Ralmevik.Core.Interfaces;
using Ralmevik.SAL;
using Microsoft.Extensions.DependencyInjection;

namespace Ralmevik.iOS.CustomControls
{
    using System.Runtime.CompilerServices;
    [Register("FileWebView")]
    public class FileWebView : WKWebView
    {
        public string FilePath
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                try
                {
                    this.LoadHtmlString(
                        new NSString(File.ReadAllText(value)), NSBundle.MainBundle.BundleUrl);                    
                }
                catch (Exception ex)
                {
                    // A missing or unreadable file is logged under the "FileWebView" tag,
                    // LoadHtmlString is skipped, and the view keeps its previous content.
                    Ralmevik.Core.Tools.Logging.LoggerService.Error("FileWebView", ex);
                }
            }
        }        
    }
}
