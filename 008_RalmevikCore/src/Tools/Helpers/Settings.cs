/*
 * Typed accessors over Xamarin.Essentials Preferences, the platform key-value store. Each property
 * uses its own name, via nameof, as the storage key. A read of a missing key returns a default: an
 * empty string for text, false for most flags, but true for IsFirstRun and
 * ShowResetPasswordPrompt, DateTime.MinValue for the date and 0 for the int. Every get and set
 * goes straight to Preferences with no caching, so a write is seen by the next read anywhere.
 * Renaming a property changes its key and leaves the old stored value unread.
 */
using System;
using Xamarin.Essentials;

namespace Ralmevik.Core.Tools.Helpers
{
    public static partial class Settings
    {
        public static string UserName
        {
            get
            {
                return Preferences.Get(nameof(UserName), string.Empty);
            }
            set
            {
                Preferences.Set(nameof(UserName), value);
            }
        }

        /// <summary>
        /// The subscription whose settings the user has open.
        /// </summary>
        public static string SubscriptionId
        {
            get => Preferences.Get(nameof(SubscriptionId), string.Empty);
            set => Preferences.Set(nameof(SubscriptionId), value);
        }

        public static string MyStoreId
        {
            get
            {
                return Preferences.Get(nameof(MyStoreId), string.Empty);
            }
            set
            {
                Preferences.Set(nameof(MyStoreId), value);
            }
        }

        /// <summary>
        /// Inside Settings this property hides System.Environment from the using directive, so code
        /// here that needs the system class must write System.Environment in full.
        /// </summary>
        public static string Environment
        {
            get
            {
                return Preferences.Get(nameof(Environment), string.Empty);
            }
            set
            {
                Preferences.Set(nameof(Environment), value);
            }
        }

        /// <summary>
        /// Preferences holds this as a "D"-format string (hyphenated hex). An unset key reads back
        /// as Guid.Empty. A stored string that is not a valid Guid makes Guid.Parse throw on read.
        /// </summary>
        public static Guid UniqueClientIdentifier
        {
            get
            {
                return Guid.Parse(Preferences.Get(nameof(UniqueClientIdentifier), Guid.Empty.ToString("D")));
            }
            set
            {
                Preferences.Set(nameof(UniqueClientIdentifier), value.ToString("D"));
            }
        }

        /// <summary>
        /// Reads an empty string until set, so check string.IsNullOrEmpty before building a Uri
        /// from it; CartUrl behaves the same way.
        /// </summary>
        public static string DeepLinkUrl
        {
            get
            {
                return Preferences.Get(nameof(DeepLinkUrl), string.Empty);
            }
            set
            {
                Preferences.Set(nameof(DeepLinkUrl), value);
            }
        }

        public static string CartUrl
        {
            get => Preferences.Get(nameof(CartUrl), string.Empty);
            set
            {
                Preferences.Set(nameof(CartUrl), value);
            }
        }

        public static bool HasReviewedApp
        {
            get => Preferences.Get(nameof(HasReviewedApp), false);
            set
            {
                Preferences.Set(nameof(HasReviewedApp), value);
            }
        }

        public static bool IsStaySignedIn
        {
            get => Preferences.Get(nameof(IsStaySignedIn), false);
            set
            {
                Preferences.Set(nameof(IsStaySignedIn), value);
            }
        }

        /// <summary>
        /// Reads DateTime.MinValue until first written, so the time elapsed since this value is
        /// enormous before the first write, and any elapsed-time threshold passes.
        /// </summary>
        public static DateTime LastPrimerPrompt
        {
            get => Preferences.Get(nameof(LastPrimerPrompt), DateTime.MinValue);
            set
            {
                Preferences.Set(nameof(LastPrimerPrompt), value);
            }
        }

        public static int OnboardingVersionHasViewed
        {
            get => Preferences.Get(nameof(OnboardingVersionHasViewed), 0);
            set
            {
                Preferences.Set(nameof(OnboardingVersionHasViewed), value);
            }
        }

        /// <summary>
        /// The default is true, so a fresh install reads true until something stores false;
        /// removing the key makes it read true again.
        /// </summary>
        public static bool IsFirstRun
        {
            get => Preferences.Get(nameof(IsFirstRun), true);
            set
            {
                Preferences.Set(nameof(IsFirstRun), value);
            }
        }

        /// <summary>
        /// Also defaults to true, unlike the other flags, so the prompt state starts on until
        /// cleared.
        /// </summary>
        public static bool ShowResetPasswordPrompt
        {
            get => Preferences.Get(nameof(ShowResetPasswordPrompt), true);
            set
            {
                Preferences.Set(nameof(ShowResetPasswordPrompt), value);
            }
        }

        public static bool HasBluetoothDeviceBeenOnboarded
        {
            get => Preferences.Get(nameof(HasBluetoothDeviceBeenOnboarded), false);
            set
            {
                Preferences.Set(nameof(HasBluetoothDeviceBeenOnboarded), value);
            }
        }

        public static bool HasPromptedVoiceShortcut
        {
            get => Preferences.Get(nameof(HasPromptedVoiceShortcut), false);
            set
            {
                Preferences.Set(nameof(HasPromptedVoiceShortcut), value);
            }
        }

        public static bool HasCompletedTour
        {
            get => Preferences.Get(nameof(HasCompletedTour), false);
            set
            {
                Preferences.Set(nameof(HasCompletedTour), value);
            }
        }

        /// <summary>
        /// The coupon code that applies the full rewards balance; empty until one is stored.
        /// </summary>
        public static string ApplyFullRewardsPoints
        {
            get => Preferences.Get(nameof(ApplyFullRewardsPoints), string.Empty);
            set
            {
                Preferences.Set(nameof(ApplyFullRewardsPoints), value);
            }
        }

        public static bool ApplePayEnabled
        {
            get => Preferences.Get(nameof(ApplePayEnabled), false);
            set
            {
                Preferences.Set(nameof(ApplePayEnabled), value);
            }
        }

        public static bool GooglePayEnabled
        {
            get => Preferences.Get(nameof(GooglePayEnabled), false);
            set
            {
                Preferences.Set(nameof(GooglePayEnabled), value);
            }
        }

        public static bool IsABHLoyaltyEnabled
        {
            get => Preferences.Get(nameof(IsABHLoyaltyEnabled), false);
            set
            {
                Preferences.Set(nameof(IsABHLoyaltyEnabled), value);
            }
        }
    }
}
