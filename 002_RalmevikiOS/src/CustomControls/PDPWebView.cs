/*
 * A web view that wraps an HTML fragment in a fixed page with inline CSS and loads it against the
 * app bundle. The CSS scales images to the view's width and pads the content. Setting
 * ProductDetails triggers the load. WebViewHeight only stores a number.
 */
using Foundation;
using System;
using WebKit;
using Ralmevik.Core.Interfaces;
using Ralmevik.SAL;
using Microsoft.Extensions.DependencyInjection;

namespace Ralmevik.iOS.CustomControls
{
    using System.Runtime.CompilerServices;
    [Register("PDPWebView")]
    public partial class PDPWebView : WKWebView
    {
        public string ProductDetails
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                try
                {
                    // Doubled braces survive string.Format as literal CSS braces, and {0} receives
                    // the fragment. Braces inside the fragment itself are not parsed, because they
                    // arrive as an argument.
                    var htmlString = @"<html><head><style type='text/css'>
                                                img{{display:inline;height:auto;max-width:100%;}},.bold-text,label{{font-weight:600}},
                                                .content{{padding: 15px 15px 15px 15px -ms-text-size-adjust: none; -webkit-text-size-adjust: none;text-size-adjust:none;
                                                }}</style>
                                                </head>
                                                <body>
                                                <div class='content'>
                                                {0}
                                                </div>
                                                </body>
                                                </html>";

                    // A null value is formatted as an empty string, which loads the page with an
                    // empty content div.
                    var html = string.Format(htmlString, value);
                    LoadHtmlString(html, NSBundle.MainBundle.BundleUrl);
                }
                catch (Exception ex)
                {
                    // Formatting or load failures go to the ILogger resolved from the MvvmCross
                    // container at that moment.
                    MvvmCross.Mvx.IoCProvider.Resolve<ILogger>().Error(ex);
                }
            }
        }
        private float _webViewHeight;

        public float WebViewHeight
        {
            get => _webViewHeight;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Nothing in this class reads this value or resizes the view from it.
                _webViewHeight = value;
            }
        }
    }
}
