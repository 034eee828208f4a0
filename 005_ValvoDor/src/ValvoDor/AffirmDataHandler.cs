using Foundation;
using ObjCRuntime;
using System;
using UIKit;

namespace ValvoDor
{
	// @interface AffirmDataHandler : NSObject
	[BaseType (typeof(NSObject))]
	interface AffirmDataHandler
	{
		// +(void)getPromoMessageWithPromoID:(NSString * _Nonnull)promoID amount:(NSDecimalNumber * _Nonnull)amount showCTA:(BOOL)showCTA pageType:(AffirmPageType)pageType logoType:(AffirmLogoType)logoType colorType:(AffirmColorType)colorType font:(UIFont * _Nonnull)font textColor:(UIColor * _Nonnull)textColor delegate:(id<AffirmPrequalDelegate> _Nonnull)delegate completionHandler:(void (^ _Nonnull)(NSAttributedString * _Nonnull, UIViewController * _Nullable, NSError * _Nullable))completionHandler;
		[Static]
		[Export ("getPromoMessageWithPromoID:amount:showCTA:pageType:logoType:colorType:font:textColor:delegate:completionHandler:")]
		void GetPromoMessageWithPromoID (string promoID, NSDecimalNumber amount, bool showCTA, AffirmPageType pageType, AffirmLogoType logoType, AffirmColorType colorType, UIFont font, UIColor textColor, IAffirmPrequalDelegate @delegate, [NullAllowed] Action<NSAttributedString, UIViewController, NSError> completionHandler);

		// +(void)getPromoMessageWithPromoID:(NSString * _Nonnull)promoID amount:(NSDecimalNumber * _Nonnull)amount showCTA:(BOOL)showCTA pageType:(AffirmPageType)pageType logoType:(AffirmLogoType)logoType colorType:(AffirmColorType)colorType font:(UIFont * _Nonnull)font textColor:(UIColor * _Nonnull)textColor presentingViewController:(id<AffirmPrequalDelegate> _Nonnull)delegate withNavigation:(BOOL)withNavigation completionHandler:(void (^ _Nonnull)(NSAttributedString * _Nonnull, UIViewController * _Nullable, NSError * _Nullable))completionHandler;
		[Static]
		[Export ("getPromoMessageWithPromoID:amount:showCTA:pageType:logoType:colorType:font:textColor:presentingViewController:withNavigation:completionHandler:")]
		void GetPromoMessageWithPromoID (string promoID, NSDecimalNumber amount, bool showCTA, AffirmPageType pageType, AffirmLogoType logoType, AffirmColorType colorType, UIFont font, UIColor textColor, IAffirmPrequalDelegate @delegate, bool withNavigation, [NullAllowed] Action<NSAttributedString, UIViewController, NSError> completionHandler);

		// +(void)getPromoMessageWithPromoID:(NSString * _Nonnull)promoID amount:(NSDecimalNumber * _Nonnull)amount showCTA:(BOOL)showCTA pageType:(AffirmPageType)pageType logoType:(AffirmLogoType)logoType colorType:(AffirmColorType)colorType font:(UIFont * _Nonnull)font textColor:(UIColor * _Nonnull)textColor presentingViewController:(id<AffirmPrequalDelegate> _Nonnull)delegate withNavigation:(BOOL)withNavigation withHtmlValue:(BOOL)withHtmlValue completionHandler:(void (^ _Nonnull)(NSAttributedString * _Nonnull, NSString * _Nullable, UIViewController * _Nullable, NSError * _Nullable))completionHandler;
		[Static]
		[Export ("getPromoMessageWithPromoID:amount:showCTA:pageType:logoType:colorType:font:textColor:presentingViewController:withNavigation:withHtmlValue:completionHandler:")]
		void GetPromoMessageWithPromoID (string promoID, NSDecimalNumber amount, bool showCTA, AffirmPageType pageType, AffirmLogoType logoType, AffirmColorType colorType, UIFont font, UIColor textColor, IAffirmPrequalDelegate @delegate, bool withNavigation, bool withHtmlValue, [NullAllowed] Action<NSAttributedString, NSString, UIViewController, NSError> completionHandler);

		// +(void)getPromoMessageWithPromoID:(NSString * _Nonnull)promoID amount:(NSDecimalNumber * _Nonnull)amount items:(AffirmItem * _Nonnull * _Nullable)items showCTA:(BOOL)showCTA pageType:(AffirmPageType)pageType logoType:(AffirmLogoType)logoType colorType:(AffirmColorType)colorType font:(UIFont * _Nonnull)font textColor:(UIColor * _Nonnull)textColor presentingViewController:(id<AffirmPrequalDelegate> _Nonnull)delegate withNavigation:(BOOL)withNavigation withHtmlValue:(BOOL)withHtmlValue completionHandler:(void (^ _Nonnull)(NSAttributedString * _Nonnull, NSString * _Nullable, UIViewController * _Nullable, NSError * _Nullable))completionHandler;
		[Static]
		[Export ("getPromoMessageWithPromoID:amount:items:showCTA:pageType:logoType:colorType:font:textColor:presentingViewController:withNavigation:withHtmlValue:completionHandler:")]
		void GetPromoMessageWithPromoID (string promoID, NSDecimalNumber amount, [NullAllowed] AffirmItem[] items, bool showCTA, AffirmPageType pageType, AffirmLogoType logoType, AffirmColorType colorType, UIFont font, UIColor textColor, IAffirmPrequalDelegate @delegate, bool withNavigation, bool withHtmlValue, [NullAllowed] Action<NSAttributedString, NSString, UIViewController, NSError> completionHandler);
	}
}
