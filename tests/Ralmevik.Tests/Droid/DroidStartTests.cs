using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Acr.UserDialogs;
using Android.App;
using Android.Content;
using Android.Text;
using Google.Android.Material.Tabs;
using Ralmevik.Core.Tools.Enums;
using Ralmevik.Droid;
using Ralmevik.Droid.Converters;
using Ralmevik.Droid.Services;
using Ralmevik.Droid.Views;
using Ralmevik.SAL.Models;
using Xunit;

namespace Ralmevik.Tests.Droid
{
    /// <summary>
    /// Starts the Android app on the device stand-in as its launcher does (the manifest's package,
    /// MainApplication created and its OnCreate called, SplashActivity started) against the
    /// backend stand-in, and walks a first run by the screen's own input lines: the tour's Get
    /// Started, back out of the onboarding modal, to the main screen with its five tabs; then the
    /// Locations tab's suggestions left by back and by a tab switch, the reader set-up's sign-in,
    /// the modal screens one on another (product detail, its pickup store list, a city's
    /// suggestions), signing in, a deep link, Check Balance, Legal and Terms' hidden line, and the
    /// shop's search opened twice.
    /// </summary>
    [Collection("Backend")]
    public class DroidStartTests
    {
        [Fact]
        public async Task A_first_run_goes_through_tour_and_onboarding_to_the_main_screen_with_its_tabs()
        {
            Environment.SetEnvironmentVariable("RALMEVIK_DEVICE_DIR",
                Directory.CreateTempSubdirectory("ralmevik-droid-start-").FullName);
            var app = typeof(MainApplication).Assembly;
            var manifest = Path.Combine(Path.GetDirectoryName(app.Location), "AndroidManifest.xml");
            Device.PackageName = (string)XDocument.Load(manifest).Root.Attribute("package");
            Device.AppAssembly = app;
            UserDialogsImpl.ReadsInput = false;
            // The device's own dialogs, not the Core tests' answering stand-in.
            UserDialogs.Instance = new UserDialogsImpl();

            var input = new LineFeed();
            var output = new StringWriter();
            var device = new Thread(() => Device.Run(typeof(MainApplication), typeof(SplashActivity), UserDialogsImpl.Answer, input, TextWriter.Synchronized(output)))
            { IsBackground = true, Name = "device" };
            device.Start();
            try
            {
                Assert.Contains("Get Started", await ScreenWhenAsync(s => s.Contains("==== TourActivity") && s.Contains("Get Started")));
                input.Send("tap Get Started");
                var onboarding = await ScreenWhenAsync(s => s.Contains("==== ModalActivity") && s.Contains("Ready to dive in?"));
                // Each page's bullets print their texts, up to the sixth.
                Assert.Contains("Earn 5% back in Perks Rewards", onboarding);
                Assert.Contains("My Store", onboarding);
                input.Send("back");
                var main = await ScreenWhenAsync(s => s.Contains("==== MainActivity") && s.Contains("Sign In"));

                var tabs = await OnMainAsync(() => ((MainActivity)Device.TopActivity).TabLayout);
                var titles = await OnMainAsync(() => Enumerable.Range(0, tabs.TabCount).Select(i => tabs.GetTabAt(i).Text).ToArray());
                Assert.Equal(new[] { "Home", "My Pool", "Perks Account", "Shop", "Locations" }, titles);
                Assert.Equal(0, await OnMainAsync(() => tabs.SelectedTabPosition));
                // The home list of a guest: welcome and the sign-in card.
                Assert.Contains("Welcome", main);

                // On the Locations tab, back leaves a city's suggestions for the store list, and a
                // tab switch leaves none waiting: a later search finds its stores.
                input.Send("tap Locations");
                await ScreenWhenAsync(s => s.Contains("#ListButton"));
                input.Send("tap List");
                await ScreenWhenAsync(s => s.Contains("Phoenix Central"));
                input.Send("type SearchField Dallas");
                input.Send("enter SearchField");
                await ScreenWhenAsync(s => s.Contains("\"Did you mean\""));
                input.Send("back");
                await ScreenWhenAsync(s => s.Contains("Phoenix Central") && !s.Contains("\"Did you mean\""));
                input.Send("type SearchField Dallas");
                input.Send("enter SearchField");
                await ScreenWhenAsync(s => s.Contains("\"Did you mean\""));
                input.Send("tap Shop");
                await ScreenWhenAsync(s => s.Contains("Pool Chemicals"));
                input.Send("tap Locations");
                input.Send("type SearchField Orlando");
                input.Send("enter SearchField");
                await ScreenWhenAsync(s => s.Contains("Orlando South - Store: S301"));

                // The reader set-up's sign-in: the message cell's button reads its title.
                input.Send("tap My Pool");
                input.Send("tap Get Started");
                await ScreenWhenAsync(s => UserDialogsImpl.OpenDialogs.Count > 0);
                input.Send("1");
                var reader = await ScreenWhenAsync(s => s.Contains("\"New to Ralmevik Pool Supplies\""));
                Assert.Contains("[ Create Account ]", reader);
                Assert.DoesNotContain("[ Action ]", reader);
                input.Send("back");

                // Product detail: the pickup store list takes the modal's one content frame, and a
                // store chosen goes back to the product detail, not out of the modal.
                input.Send("tap Shop");
                await ScreenWhenAsync(s => s.Contains("Pool Chemicals"));
                input.Send("tap Pool Chemicals");
                await ScreenWhenAsync(s => s.Contains("pH Increaser"));
                input.Send("tap AquaBasics - pH Increaser 10 lb");
                await ScreenWhenAsync(s => s.Contains("==== ModalActivity") && s.Contains("#Change"));
                input.Send("tap Change");
                var stores = await ScreenWhenAsync(s => s.Contains("[ Select ]"));
                Assert.DoesNotContain("Sodium carbonate", stores);
                Assert.Contains("Phoenix Central - Store: S101", stores);
                Assert.Contains("Pickup Today", stores);
                // A city's suggestions take the same frame, and the city picked loads its stores.
                input.Send("type SearchField Dallas");
                input.Send("enter SearchField");
                var suggestions = await ScreenWhenAsync(s => s.Contains("\"Did you mean\""));
                Assert.DoesNotContain("Phoenix Central", suggestions);
                input.Send("tap Dallas, TX 75205, USA");
                stores = await ScreenWhenAsync(s => s.Contains("Dallas Preston - Store: S201"));
                Assert.DoesNotContain("4200 Lemmon Ave", stores);
                input.Send("tap Select");
                var detail = await ScreenWhenAsync(s => s.Contains("==== ModalActivity") && s.Contains("Sodium carbonate"));
                Assert.Contains("Pickup TODAY at Dallas Preston", detail);
                Assert.Contains("(o) Store Pickup", detail);

                // Sign in with Stay Signed In switched on: the home header greets the customer.
                input.Send("back");
                input.Send("tap Home");
                await ScreenWhenAsync(s => s.Contains("[ Sign In ]"));
                input.Send("tap Sign In");
                var signIn = await ScreenWhenAsync(s => s.Contains("Stay Signed In"));
                Assert.Contains("\"New to Ralmevik Pool Supplies\"", signIn);
                Assert.Contains("[ Create Account ]", signIn);
                input.Send("type example@email.com demo@example.com");
                input.Send("type Password PoolDemo2026");
                input.Send("tap toggle");
                Assert.Contains("[\"••••••••••••\"]", await ScreenWhenAsync(s => s.Contains("(on)   #toggle")));
                input.Send("tap Sign In #2");
                var home = await ScreenWhenAsync(s => s.Contains("Hi, Dana Demo"));
                Assert.Contains("Available Perks Rewards", home);
                Assert.True(Ralmevik.Core.Tools.Helpers.Settings.IsStaySignedIn);

                // A deep link opens its tab's page alone, also with that tab visited and on screen;
                // Check Balance has its button.
                input.Send("tap Perks Account");
                await ScreenWhenAsync(s => s.Contains("Check Balance"));
                input.Send("open lesl://memberdeals");
                var deals = await ScreenWhenAsync(s => s.Contains("20% off cleaners"));
                Assert.DoesNotContain("Check Balance", deals);
                input.Send("back");
                await ScreenWhenAsync(s => s.Contains("Check Balance"));
                input.Send("tap Check Balance");
                await ScreenWhenAsync(s => s.Contains("#anchorButton"));
                input.Send("tap anchorButton");
                await ScreenWhenAsync(s => s.Contains("Gift Card Number is required"));
                input.Send("back");

                // Legal and Terms: the debug cell's hidden line shows only after five taps.
                input.Send("tap Legal and Terms");
                Assert.DoesNotContain("\"Reminders\"", await ScreenWhenAsync(s => s.Contains("App Version")));
                for (var i = 0; i < 5; i++)
                    input.Send("tap Action");
                await ScreenWhenAsync(s => s.Contains("\"Reminders\""));
                input.Send("back");

                // The shop's search opens again after it was closed.
                input.Send("tap Shop");
                await ScreenWhenAsync(s => s.Contains("Pool Chemicals"));
                input.Send("tap search_field");
                await ScreenWhenAsync(s => s.Contains("#back_btn"));
                input.Send("tap back_btn");
                await ScreenWhenAsync(s => s.Contains("==== MainActivity") && s.Contains("Pool Chemicals"));
                input.Send("tap search_field");
                await ScreenWhenAsync(s => s.Contains("#back_btn"));
                Assert.DoesNotContain("!! ", output.ToString());
            }
            finally
            {
                input.Close();
            }
        }

        [Fact]
        public void A_corrupt_secure_store_file_gives_an_empty_store_that_keeps_the_session()
        {
            var context = new FolderContext(Directory.CreateTempSubdirectory("ralmevik-droid-store-").FullName);
            File.WriteAllText(context.PathOf("WWS.Securestore"), "not a key store");
            Assert.True(new KeystoreService(context).Store("Session", new Session { Token = "Bearer t" }));
            Assert.Equal("Bearer t", new KeystoreService(context).Retrieve<Session>("Session").Token);
        }

        [Theory]
        [InlineData(TextInputType.Email, InputTypes.ClassText | InputTypes.TextVariationEmailAddress)]
        [InlineData(TextInputType.Default, InputTypes.ClassText)]
        [InlineData(TextInputType.Password, InputTypes.ClassText | InputTypes.TextVariationPassword)]
        [InlineData(TextInputType.NewPassword, InputTypes.ClassText | InputTypes.TextVariationPassword)]
        [InlineData(TextInputType.Note, InputTypes.ClassText | InputTypes.TextFlagCapSentences)]
        public void A_field_gets_the_keyboard_of_its_input_type(TextInputType type, InputTypes keyboard)
        {
            Assert.Equal(keyboard, new TextInputTypeToKeyboardInputTypesConverter().Convert(type, typeof(InputTypes), null, CultureInfo.InvariantCulture));
        }

        /// <summary>The screen as text once it shows what the test waits for.</summary>
        static async Task<string> ScreenWhenAsync(Func<string, bool> shows)
        {
            var until = DateTime.UtcNow.AddSeconds(60);
            string screen = null;
            while (DateTime.UtcNow < until)
            {
                screen = await OnMainAsync(Screen.Render);
                if (shows(screen))
                    return screen;
                // Looking is work on the main loop: the device takes an input line only after it
                // has been idle a while, so the test looks seldom.
                await Task.Delay(1000);
            }
            throw new TimeoutException("The screen did not come up; last seen:" + Environment.NewLine + screen);
        }

        /// <summary>Runs on the device's main loop, where views are read.</summary>
        static Task<T> OnMainAsync<T>(Func<T> read)
        {
            var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            Device.Post(() =>
            {
                try { done.SetResult(read()); }
                catch (Exception e) { done.SetException(e); }
            });
            return done.Task;
        }

        /// <summary>An app context whose private files live in a folder of the test's own.</summary>
        sealed class FolderContext : ContextWrapper
        {
            readonly string _dir;

            public FolderContext(string dir) => _dir = dir;

            public string PathOf(string name) => Path.Combine(_dir, name);

            public override Stream OpenFileInput(string name)
                => File.Exists(PathOf(name)) ? File.OpenRead(PathOf(name)) : throw new Java.IO.FileNotFoundException(name);

            public override Stream OpenFileOutput(string name, FileCreationMode mode) => File.Create(PathOf(name));
        }

        /// <summary>Standard input of the device: lines the test sends; closing it ends the run.</summary>
        sealed class LineFeed : TextReader
        {
            readonly BlockingCollection<string> _lines = new BlockingCollection<string>();

            public void Send(string line) => _lines.Add(line);

            public override void Close() => _lines.CompleteAdding();

            public override string ReadLine() => _lines.TryTake(out var line, Timeout.Infinite) ? line : null;
        }
    }
}
