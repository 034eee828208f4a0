// Stand-in for PassKit (Apple Pay and Wallet). This device has no Wallet and no payment
// cards: it reports that payments cannot be made, and a payment sheet that is shown anyway
// can only be cancelled, so nothing is ever authorized or paid.
using System;
using System.Runtime.InteropServices;
using CoreGraphics;
using Foundation;
using ObjCRuntime;
using UIKit;

namespace PassKit
{
	[Flags]
	public enum PKMerchantCapability : ulong { ThreeDS = 1, EMV = 2, Credit = 4, Debit = 8 }

	[Flags]
	public enum PKAddressField : ulong { None = 0, PostalAddress = 1, Phone = 2, Email = 4, Name = 8, All = 15 }

	public enum PKPaymentAuthorizationStatus : long { Success, Failure, InvalidBillingPostalAddress, InvalidShippingPostalAddress, InvalidShippingContact, PinRequired, PinIncorrect, PinLockout }

	public enum PKPaymentSummaryItemType : ulong { Final, Pending }

	public enum PKShippingType : ulong { Shipping, Delivery, StorePickup, ServicePickup }

	public enum PKShippingContactEditingMode : ulong { Enabled = 1, StorePickup = 2, Available = 1 }

	public enum PKPaymentButtonType : long { Plain, Buy, SetUp, InStore, Donate, Checkout, Book, Subscribe }

	public enum PKPaymentButtonStyle : long { White, WhiteOutline, Black, Automatic }

	public enum PKAddPassButtonStyle : long { Black, BlackOutline }

	public static class PKPaymentNetwork
	{
		public static NSString Visa => new NSString ("Visa");
		public static NSString MasterCard => new NSString ("MasterCard");
		public static NSString Amex => new NSString ("AmEx");
		public static NSString AmEx => Amex;
		public static NSString Discover => new NSString ("Discover");
	}

	public class PKPaymentSummaryItem : NSObject
	{
		public PKPaymentSummaryItem () { }
		public static PKPaymentSummaryItem Create (string label, NSDecimalNumber amount) => new PKPaymentSummaryItem { Label = label, Amount = amount };
		public static PKPaymentSummaryItem Create (string label, NSDecimalNumber amount, PKPaymentSummaryItemType type) => new PKPaymentSummaryItem { Label = label, Amount = amount, Type = type };
		public virtual string Label { get; set; }
		public virtual NSDecimalNumber Amount { get; set; }
		public virtual PKPaymentSummaryItemType Type { get; set; }
	}

	public class PKShippingMethod : PKPaymentSummaryItem
	{
		public virtual string Identifier { get; set; }
		public virtual string Detail { get; set; }
	}

	public class PKContact : NSObject, INSSecureCoding
	{
		public NSPersonNameComponents Name { get; set; }
		public CNPostalAddress PostalAddress { get; set; }
		public NSString EmailAddress { get; set; }
		public CNPhoneNumber PhoneNumber { get; set; }
	}

	public class NSPersonNameComponents : NSObject
	{
		public string GivenName { get; set; }
		public string FamilyName { get; set; }
	}

	public class CNPostalAddress : NSObject
	{
		public string Street { get; set; }
		public string City { get; set; }
		public string State { get; set; }
		public string PostalCode { get; set; }
		public string Country { get; set; }
		public string IsoCountryCode { get; set; }
		public string SubAdministrativeArea { get; set; }
		public string SubLocality { get; set; }
	}

	public class CNPhoneNumber : NSObject
	{
		public string StringValue { get; set; }
	}

	public class PKPaymentMethod : NSObject
	{
		public string DisplayName { get; internal set; }
		public string Network { get; internal set; }
	}

	public class PKPaymentToken : NSObject
	{
		public NSData PaymentData { get; internal set; }
		public string TransactionIdentifier { get; internal set; }
		public PKPaymentMethod PaymentMethod { get; internal set; }
	}

	public class PKPayment : NSObject
	{
		public PKPaymentToken Token { get; internal set; }
		public PKContact BillingContact { get; internal set; }
		public PKContact ShippingContact { get; internal set; }
		public PKShippingMethod ShippingMethod { get; internal set; }
	}

	public class PKPaymentRequest : NSObject
	{
		public virtual string MerchantIdentifier { get; set; }
		public virtual string CountryCode { get; set; }
		public virtual string CurrencyCode { get; set; }
		public virtual NSString [] SupportedNetworks { get; set; }
		public virtual PKMerchantCapability MerchantCapabilities { get; set; }
		public virtual PKPaymentSummaryItem [] PaymentSummaryItems { get; set; }
		public virtual PKShippingMethod [] ShippingMethods { get; set; }
		public virtual PKShippingType ShippingType { get; set; }
		public virtual PKShippingContactEditingMode ShippingContactEditingMode { get; set; }
		public virtual PKAddressField RequiredShippingAddressFields { get; set; }
		public virtual PKAddressField RequiredBillingAddressFields { get; set; }
		public virtual NSData ApplicationData { get; set; }
		public virtual PKContact ShippingContact { get; set; }
		public virtual PKContact BillingContact { get; set; }
	}

	public class PKPaymentRequestShippingMethodUpdate : NSObject
	{
		public PKPaymentRequestShippingMethodUpdate () { }
		public PKPaymentRequestShippingMethodUpdate (PKPaymentSummaryItem [] paymentSummaryItems) { PaymentSummaryItems = paymentSummaryItems; }
		public PKPaymentSummaryItem [] PaymentSummaryItems { get; set; }
		public PKPaymentAuthorizationStatus Status { get; set; }
	}

	public class PKPaymentRequestShippingContactUpdate : NSObject
	{
		/// <summary>
		/// The errors argument is ignored and not kept, unlike PassKit, which stores it on the
		/// update.
		/// </summary>
		public PKPaymentRequestShippingContactUpdate (NSError [] errors, PKPaymentSummaryItem [] paymentSummaryItems, PKShippingMethod [] shippingMethods)
		{
			PaymentSummaryItems = paymentSummaryItems;
			ShippingMethods = shippingMethods;
		}

		public PKPaymentSummaryItem [] PaymentSummaryItems { get; set; }
		public PKShippingMethod [] ShippingMethods { get; set; }
		public PKPaymentAuthorizationStatus Status { get; set; }
	}

	public delegate void PKPaymentShippingAddressSelected (PKPaymentAuthorizationStatus status, PKShippingMethod [] shippingMethods, PKPaymentSummaryItem [] summaryItems);

	public interface IPKPaymentAuthorizationViewControllerDelegate : INativeObject
	{
		[Export ("paymentAuthorizationViewControllerDidFinish:")]
		void PaymentAuthorizationViewControllerDidFinish (PKPaymentAuthorizationViewController controller);
		[Export ("paymentAuthorizationViewController:didAuthorizePayment:completion:")]
		void DidAuthorizePayment (PKPaymentAuthorizationViewController controller, PKPayment payment, Action<PKPaymentAuthorizationStatus> completion) { }
		[Export ("paymentAuthorizationViewControllerWillAuthorizePayment:")]
		void WillAuthorizePayment (PKPaymentAuthorizationViewController controller) { }
	}

	[Register ("PKPaymentAuthorizationViewController", true)]
	public class PKPaymentAuthorizationViewController : UIViewController
	{
		readonly PKPaymentRequest request;

		public PKPaymentAuthorizationViewController (PKPaymentRequest request)
		{
			this.request = request;
			ModalPresentationStyle = UIModalPresentationStyle.OverFullScreen;
		}

		/// <summary>
		/// Always false here and in both network checks below, whatever the networks or
		/// capabilities; real PassKit answers from the device's Wallet cards.
		/// </summary>
		public static bool CanMakePayments => false;

		public static bool CanMakePaymentsUsingNetworks (NSString [] paymentNetworks) => false;

		public static bool CanMakePaymentsUsingNetworks (NSString [] supportedNetworks, PKMerchantCapability capabilties) => false;

		public NSObject WeakDelegate { get; set; }

		public IPKPaymentAuthorizationViewControllerDelegate Delegate { get => WeakDelegate as IPKPaymentAuthorizationViewControllerDelegate; set => WeakDelegate = value as NSObject; }

		// The sheet lists what would be paid; with no card on this device its only button
		// cancels, which ends the sheet without a payment.
		public override void LoadView ()
		{
			var root = new UIView (UIScreen.MainScreen.Bounds);
			root.AddSubview (new UILabel { Text = "Apple Pay" });
			foreach (var item in request?.PaymentSummaryItems ?? Array.Empty<PKPaymentSummaryItem> ())
				root.AddSubview (new UILabel { Text = item.Label + "  " + item.Amount?.StringValue + " " + request.CurrencyCode });
			root.AddSubview (new UILabel { Text = "No card is set up in Wallet on this device." });
			var cancel = new UIButton (UIButtonType.System);
			cancel.SetTitle ("Cancel", UIControlState.Normal);
			// With no delegate set, this stub dismisses the sheet itself, while real PassKit
			// leaves dismissing to the delegate.
			cancel.TouchUpInside += (s, e) => {
				var d = Delegate;
				if (d is not null)
					d.PaymentAuthorizationViewControllerDidFinish (this);
				else
					DismissViewController (true, null);
			};
			root.AddSubview (cancel);
			View = root;
		}
	}

	[Register ("PKPaymentButton", true)]
	public class PKPaymentButton : UIButton
	{
		/// <summary>
		/// The style is ignored and the button shows a text title, while PassKit draws its own
		/// artwork for each type and style.
		/// </summary>
		public PKPaymentButton (PKPaymentButtonType type, PKPaymentButtonStyle style)
		{
			SetTitle ("Apple Pay " + type, UIControlState.Normal);
		}

		// Decoded from a nib: a plain button.
		public PKPaymentButton (NSCoder coder) : this (PKPaymentButtonType.Plain, PKPaymentButtonStyle.Black) { }

		public static PKPaymentButton FromType (PKPaymentButtonType buttonType, PKPaymentButtonStyle buttonStyle) => new PKPaymentButton (buttonType, buttonStyle);

		public NFloat CornerRadius { get; set; }
	}

	[Register ("PKAddPassButton", true)]
	public class PKAddPassButton : UIButton
	{
		public PKAddPassButton () { SetTitle ("Add to Apple Wallet", UIControlState.Normal); }
		/// <summary>
		/// The style is ignored, so AddPassButtonStyle keeps its default of Black rather than the
		/// style passed.
		/// </summary>
		public PKAddPassButton (PKAddPassButtonStyle style) : this () { }
		public PKAddPassButton (NSCoder coder) : this () { }
		protected internal PKAddPassButton (NativeHandle handle) : base (handle) { SetTitle ("Add to Apple Wallet", UIControlState.Normal); }
		public PKAddPassButtonStyle AddPassButtonStyle { get; set; }
	}

	public class PKPass : NSObject
	{
		/// <summary>
		/// The pass data is never read: every pass built here ends with a PKPassKitErrorDomain
		/// error, unlike PassKit, which parses a valid pass.
		/// </summary>
		public PKPass (NSData data, out NSError error)
		{
			error = new NSError (new NSString ("PKPassKitErrorDomain"), 1, NSDictionary.FromObjectAndKey (new NSString ("Wallet is not available on this device"), NSError.LocalizedDescriptionKey));
		}
	}

	public class PKPassLibrary : NSObject
	{
		/// <summary>
		/// Always false, and ContainsPass is always false, unlike a device with Wallet.
		/// </summary>
		public static bool IsAvailable => false;
		public bool ContainsPass (PKPass pass) => false;
	}

	public class PKAddPassesViewController : UIViewController
	{
		public PKAddPassesViewController (PKPass pass) { }
		public static bool CanAddPasses => false;
	}
}
