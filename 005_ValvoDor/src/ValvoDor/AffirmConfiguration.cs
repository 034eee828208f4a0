using Foundation;
using ObjCRuntime;

namespace ValvoDor
{
	// @interface AffirmConfiguration : NSObject
	[BaseType (typeof(NSObject))]
	interface AffirmConfiguration
	{
		// -(void)configureWithPublicKey:(NSString * _Nonnull)publicKey environment:(AffirmEnvironment)environment;
		[Export ("configureWithPublicKey:environment:")]
		void ConfigureWithPublicKey (string publicKey, AffirmEnvironment environment);

		// -(void)configureWithPublicKey:(NSString * _Nonnull)publicKey environment:(AffirmEnvironment)environment merchantName:(NSString * _Nullable)merchantName;
		[Export ("configureWithPublicKey:environment:merchantName:")]
		void ConfigureWithPublicKey (string publicKey, AffirmEnvironment environment, [NullAllowed] string merchantName);

		// -(void)configureWithPublicKey:(NSString * _Nonnull)publicKey environment:(AffirmEnvironment)environment locale:(AffirmLocale)locale merchantName:(NSString * _Nullable)merchantName;
		[Export ("configureWithPublicKey:environment:locale:merchantName:")]
		void ConfigureWithPublicKey (string publicKey, AffirmEnvironment environment, AffirmLocale locale, [NullAllowed] string merchantName);

		// @property (nonatomic, copy) NSString * _Nullable cardTip;
		[NullAllowed, Export ("cardTip")]
		string CardTip { set; }

		// +(void)deleteAffirmCookies;
		[Static]
		[Export ("deleteAffirmCookies")]
		void DeleteAffirmCookies ();
	}
}
