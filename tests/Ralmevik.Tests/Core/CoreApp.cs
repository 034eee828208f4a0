/*
 * Starts a fresh Core app for each test and gives the test ways to navigate, wait for screens and
 * answer dialogs. Start points the app at a new temporary device folder, resets the static
 * test-platform values, installs TestDialogs as the global user-dialogs instance and runs the test
 * setup. It then keeps the IoC provider, presenter and navigation service that setup produced.
 * ShowAsync and TopAsync poll the presenter through WaitUntilAsync until the wanted screen is on
 * top and its Initialize has ended.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Acr.UserDialogs;
using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.Navigation;
using MvvmCross.Presenters;
using MvvmCross.ViewModels;
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools.Helpers;
using Ralmevik.DTO.Requests;
using Ralmevik.SAL.Models;
using Xunit;

namespace Ralmevik.Tests.Core
{
    /// <summary>
    /// One run of the app for a test: a fresh device folder, Core started through the
    /// platform-like setup of CoreStartTests, the stack presenter, and dialogs answered as the
    /// test says (every dialog shown is kept in Dialogs.Shown).
    /// </summary>
    internal sealed class CoreApp
    {
        /// <summary>
        /// One password serves every customer SignedInCustomerAsync creates, so registration and
        /// the login after it agree.
        /// </summary>
        public const string Password = "Pool2026x";

        public IMvxIoCProvider Ioc { get; private set; }
        public MvxStackViewPresenter Presenter { get; private set; }
        public IMvxNavigationService Navigation { get; private set; }
        public TestDialogs Dialogs { get; private set; }

        public static CoreApp Start(bool returningUser = true)
        {
            // CreateTempSubdirectory makes a new, uniquely named folder on each call, so one
            // test's device files do not carry into the next.
            Environment.SetEnvironmentVariable("RALMEVIK_DEVICE_DIR",
                Directory.CreateTempSubdirectory("ralmevik-core-test-").FullName);
            if (returningUser)
            {
                // Only returning users get the first-run, tour and reset-password flags set; with
                // false, the settings keep whatever values they already had.
                Settings.IsFirstRun = false;
                Settings.HasCompletedTour = true;
                Settings.ShowResetPasswordPrompt = false;
            }
            // These values are static, so they are reset here to keep a previous test's values
            // from carrying over.
            CoreStartTests.TestPlatformService.NotificationStatus = Ralmevik.Core.Interfaces.NotificationStatus.Denied;
            CoreStartTests.TestPlatformService.ExitCount = 0;
            var dialogs = new TestDialogs();
            // The dialogs are installed before setup runs, so anything that reads
            // UserDialogs.Instance during start-up gets the recording dialogs.
            UserDialogs.Instance = dialogs;
            var setup = new CoreStartTests.TestSetup();
            setup.Initialize();
            // The presenter is cast to the stack presenter, and the cast throws if setup
            // registered any other presenter type.
            return new CoreApp
            {
                Ioc = Mvx.IoCProvider,
                Presenter = (MvxStackViewPresenter)Mvx.IoCProvider.Resolve<IMvxViewPresenter>(),
                Navigation = Mvx.IoCProvider.Resolve<IMvxNavigationService>(),
                Dialogs = dialogs
            };
        }

        public T Resolve<T>() where T : class => Ioc.Resolve<T>();

        public ISessionProvider Session => Resolve<ISessionProvider>();

        /// <summary>Navigates as a screen would and waits for the new screen's Initialize.</summary>
        public async Task<T> ShowAsync<T>() where T : class, IMvxViewModel
        {
            await Navigation.Navigate(typeof(T));
            return await TopAsync<T>();
        }

        public async Task<T> ShowAsync<T, TParameter>(TParameter parameter) where T : class, IMvxViewModel
        {
            await Navigation.Navigate(typeof(T), parameter);
            return await TopAsync<T>();
        }

        /// <summary>The screen on top, once its Initialize has finished.</summary>
        public async Task<T> TopAsync<T>() where T : class, IMvxViewModel
        {
            // If the screen never reaches the top, the wait simply times out and Assert.IsType
            // fails, naming the type that is actually on top.
            await WaitUntilAsync(() => Presenter.Top is T);
            var top = Assert.IsType<T>(Presenter.Top);
            // A null InitializeTask counts as done; a failed one fails the test with its exception
            // text as the message.
            await WaitUntilAsync(() => top.InitializeTask == null || top.InitializeTask.IsCompleted);
            Assert.True(top.InitializeTask == null || top.InitializeTask.IsSuccessfullyCompleted,
                top.InitializeTask?.Exception?.ToString());
            return top;
        }

        /// <summary>A customer who signed up and is signed in (through the app's services).</summary>
        public async Task<string> SignedInCustomerAsync(string name)
        {
            // Eight hex digits from a new Guid make each email unique, so repeated runs can
            // register the same name prefix again.
            var email = name + "-" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@example.com";
            var auth = Resolve<IAuthenticationService>();
            await auth.RegisterAsync(new RegistrationRequest
            {
                FirstName = "Pat", LastName = "Swimmer", Email = email,
                Password = Password, PasswordConfirmation = Password
            }, CancellationToken.None);
            await auth.LoginAsync(email, Password, CancellationToken.None);
            return email;
        }

        public static async Task WaitUntilAsync(Func<bool> condition, int timeoutMs = 5000)
        {
            // Polls every 20 ms and returns without throwing when time runs out, so callers assert
            // afterwards. The condition is checked before each delay, so a condition that is
            // already true returns at once; with the default 5000 ms the loop sleeps at most 250
            // times.
            for (var waited = 0; waited < timeoutMs && !condition(); waited += 20)
                await Task.Delay(20);
        }
    }

    /// <summary>
    /// The dialogs of the device, answered by the test: confirms take Confirm's answer, action
    /// sheets the first choice ActionChoice picks, prompts PromptAnswer.
    /// </summary>
    internal sealed class TestDialogs : IUserDialogs
    {
        /// <summary>
        /// Each dialog is kept as text in the form "kind: title | message"; a null title or message
        /// leaves its slot empty.
        /// </summary>
        private readonly List<string> _shown = new List<string>();

        /// <summary>Answers a confirm from its message; no by default.</summary>
        public Func<string, bool> Confirm { get; set; } = message => false;
        /// <summary>
        /// By default no button is picked, and ActionSheetAsync then returns the cancel text.
        /// </summary>
        public Func<string[], string> ActionChoice { get; set; } = buttons => null;
        public string PromptAnswer { get; set; }

        /// <summary>
        /// Shown locks the list and copies it, so a test can take a count and later Skip past it
        /// while dialogs are still being added.
        /// </summary>
        public IReadOnlyList<string> Shown { get { lock (_shown) return _shown.ToList(); } }

        private void Add(string kind, string title, string message)
        {
            lock (_shown) _shown.Add($"{kind}: {title} | {message}");
        }

        public IDisposable Alert(string message, string title = null, string okText = null)
        {
            Add("Alert", title, message);
            return new Closer();
        }

        public Task AlertAsync(string message, string title = null, string okText = null, CancellationToken? cancelToken = null)
        {
            Add("Alert", title, message);
            return Task.CompletedTask;
        }

        public Task AlertAsync(AlertConfig config, CancellationToken? cancelToken = null) => AlertAsync(config.Message, config.Title);

        public Task<bool> ConfirmAsync(string message, string title = null, string okText = null, string cancelText = null, CancellationToken? cancelToken = null)
        {
            Add("Confirm", title, message);
            return Task.FromResult(Confirm(message ?? string.Empty));
        }

        public Task<bool> ConfirmAsync(ConfirmConfig config, CancellationToken? cancelToken = null) => ConfirmAsync(config.Message, config.Title);

        public Task<string> ActionSheetAsync(string title, string cancel, string destructive, CancellationToken? cancelToken = null, params string[] buttons)
        {
            Add("Choose", title, string.Join(", ", buttons ?? new string[0]));
            return Task.FromResult(ActionChoice(buttons) ?? cancel);
        }

        public Task<PromptResult> PromptAsync(PromptConfig config, CancellationToken? cancelToken = null)
        {
            Add("Prompt", config.Title, config.Placeholder);
            // A prompt counts as accepted only when PromptAnswer is set; the placeholder is
            // recorded, not the message.
            return Task.FromResult(new PromptResult(PromptAnswer != null, PromptAnswer));
        }

        /// <summary>Answers a time prompt; by default cancelled with the time it started at.</summary>
        public TimePromptResult TimeAnswer { get; set; }

        /// <summary>
        /// Time prompts are answered but not recorded in Shown.
        /// </summary>
        public Task<TimePromptResult> TimePromptAsync(TimePromptConfig config, CancellationToken? cancelToken = null)
            => Task.FromResult(TimeAnswer ?? new TimePromptResult(false, config.SelectedTime ?? TimeSpan.Zero));

        public IDisposable Toast(string title, TimeSpan? dismissTimer = null)
        {
            Add("Toast", title, null);
            return new Closer();
        }

        public void ShowSuccess(string title) => Add("Success", title, null);

        public void ShowLoading(string title = null, MaskType? maskType = null) { }

        public void HideLoading() { }

        public IProgressDialog Progress(ProgressDialogConfig config) => new Closer();

        /// <summary>
        /// Closer is the handle returned for alerts, toasts and progress dialogs; disposing it does
        /// nothing.
        /// </summary>
        private sealed class Closer : IProgressDialog
        {
            public int PercentComplete { get; set; }

            public void Dispose() { }
        }
    }
}
