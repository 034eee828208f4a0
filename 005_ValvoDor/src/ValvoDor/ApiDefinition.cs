using ValvoDor;

using CoreGraphics;
using Foundation;
using ObjCRuntime;
using UIKit;

namespace ValvoDor {
	// @interface AffirmModal : AffirmBaseView
	[BaseType (typeof(AffirmBaseView))]
	interface AffirmModal
	{
		// +(AffirmModal * _Nonnull)initialize:(_Nonnull id)facade;
		[Static]
		[Export ("initialize:")]
		AffirmModal Initialize (NSObject facade);
	}

	// @interface AffirmMessageBanner : AffirmBaseView
	[BaseType (typeof(AffirmBaseView))]
	interface AffirmMessageBanner
	{
		// @property (nonatomic) NSString * _Nullable cssSelector;
		[NullAllowed, Export("cssSelector", ArgumentSemantic.Assign)]
		string CssSelector { get; set; }

		// @property (nonatomic) NSString * _Nonnull pageType;
		[Export("pageType", ArgumentSemantic.Assign)]
		string PageType { get; set; }

		// @property (nonatomic) NSString * _Nonnull paymentMethodType;
		[Export("paymentMethodType", ArgumentSemantic.Assign)]
		string PaymentMethodType { get; set; }

		// @property (assign, nonatomic) float amount;
		[Export("amount")]
		float Amount { get; set; }

		// @property (assign, nonatomic) BOOL isTextCentered;
		[Export("isTextCentered")]
		bool IsTextCentered { get; set; }

		// @property (assign, nonatomic) int logoType;
		[Export("logoType")]
		int LogoType { get; set; }

		// @property (assign, nonatomic) int logoPlacement;
		[Export("logoPlacement")]
		int LogoPlacement { get; set; }

		// @property (assign, nonatomic) int fontSize;
		[Export("fontSize")]
		int FontSize { get; set; }

		// @property (assign, nonatomic) int logoColor;
		[Export("logoColor")]
		int LogoColor { get; set; }

		// @property (assign, nonatomic) int textColor;
		[Export("textColor")]
		int TextColor { get; set; }

		// @property (assign, nonatomic) int supportedOrientations;
		[Export("supportedOrientations")]
		int SupportedOrientations { get; set; }
	}

	// @interface AffirmShortPopup : AffirmBaseView
	[BaseType (typeof(AffirmBaseView))]
	interface AffirmShortPopup
	{
		// @property (nonatomic) NSString * _Nullable pageType;
		[NullAllowed, Export("pageType", ArgumentSemantic.Assign)]
		string PageType { get; set; }

		// @property (nonatomic) NSString * _Nonnull paymentMethodType;
		[Export("paymentMethodType", ArgumentSemantic.Assign)]
		string PaymentMethodType { get; set; }

		// @property (assign, nonatomic) BOOL useSmallModal;
		[Export("useSmallModal")]
		bool UseSmallModal { get; set; }

		// @property (assign, nonatomic) int linkColor;
		[Export("linkColor")]
		int LinkColor { get; set; }

		// @property (assign, nonatomic) int linkUnderline;
		[Export("linkUnderline")]
		int LinkUnderline { get; set; }

		// @property (assign, nonatomic) int fontSize;
		[Export("fontSize")]
		int FontSize { get; set; }
	}

	// @interface AffirmWindowManager : NSObject
	[BaseType (typeof(NSObject))]
	[DisableDefaultCtor]
	interface AffirmWindowManager
	{
	}

	// @interface AffirmBaseView : UIView
	[BaseType (typeof(UIView))]
	[DisableDefaultCtor]
	interface AffirmBaseView
	{
		// +(int)SUPPORTED_ORIENTATIONS_ALL;
		[Static]
		[Export ("SUPPORTED_ORIENTATIONS_ALL")]
		int SUPPORTED_ORIENTATIONS_ALL { get; }

		// +(int)SUPPORTED_ORIENTATIONS_PORTRAIT;
		[Static]
		[Export ("SUPPORTED_ORIENTATIONS_PORTRAIT")]
		int SUPPORTED_ORIENTATIONS_PORTRAIT { get; }
	}

	// @interface AffirmPopupControllerPresentOptions : AffirmPopupControllerOptions
	[BaseType (typeof(AffirmPopupControllerOptions))]
	interface AffirmPopupControllerPresentOptions
	{
		// @property (nonatomic) BOOL withOverlay;
		[Export("withOverlay")]
		bool WithOverlay { get; set; }

		// @property (assign, nonatomic) BOOL shouldReportUiReadyOnViewWillAppear;
		[Export("shouldReportUiReadyOnViewWillAppear")]
		bool ShouldReportUiReadyOnViewWillAppear { get; set; }
	}

	// @interface AffirmPopupControllerOptions : NSObject
	[BaseType (typeof(NSObject))]
	[DisableDefaultCtor]
	interface AffirmPopupControllerOptions
	{
		// +(AffirmPopupControllerPresentOptions * _Nonnull)defaultOptions;
		[Static]
		[Export ("defaultOptions")]
		AffirmPopupControllerPresentOptions DefaultOptions { get; }

		// @property (nonatomic) AffirmPopupControllerPresentOptions * _Nonnull presentOptions;
		[Export("presentOptions", ArgumentSemantic.Assign)]
		AffirmPopupControllerPresentOptions PresentOptions { get; set; }

		// @property (nonatomic) BOOL shouldOpenURLOnError;
		[Export("shouldOpenURLOnError")]
		bool ShouldOpenURLOnError { get; set; }
	}
}
