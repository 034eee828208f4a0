// Stand-in for AndroidX.Fragment.App: fragments with their life cycle in the platform's order
// (OnAttach, OnCreate, OnCreateView, OnViewCreated, OnActivityCreated, OnStart, OnResume; and
// OnPause, OnStop, OnDestroyView, OnDestroy, OnDetach), following their host's state; fragment
// managers whose transactions (add, replace, remove, back stack) run on the main loop after
// commit and place each fragment's view in its container; dialog fragments shown as dialogs.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace AndroidX.Fragment.App
{
    public class Fragment : Java.Lang.Object
    {
        // 0 initializing, 1 created, 2 view created, 3 started, 4 resumed
        internal int State;
        FragmentManager _childManager;

        public Fragment() { }

        protected Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public FragmentActivity Activity => Host?.HostActivity;

        public Context Context => Activity;

        public Android.Content.Res.Resources Resources => Android.Content.Res.Resources.Instance;

        public View View { get; private set; }

        public string Tag { get; internal set; }

        public int Id => ContainerId;

        internal int ContainerId { get; set; }

        public Bundle Arguments { get; set; }

        public bool RetainInstance { get; set; }

        public bool HasOptionsMenu { get; set; }

        public bool IsAdded => Host != null && !Removing;

        public bool IsDetached => Host == null;

        public bool IsRemoving => Removing;

        public bool IsHidden { get; internal set; }

        public bool IsResumed => State >= 4;

        public bool IsVisible => IsAdded && !IsHidden && View != null && View.IsAttachedToWindow && View.Visibility == ViewStates.Visible;

        public Fragment ParentFragment => Host?.ParentFragment;

        /// <summary>The manager the fragment is added to.</summary>
        public FragmentManager FragmentManager => Host;

        public FragmentManager ParentFragmentManager => Host;

        public FragmentManager ChildFragmentManager => _childManager ??= NewChildManager();

        /// <summary>A child manager starts at the fragment's own state, also when first asked for after it resumed.</summary>
        FragmentManager NewChildManager()
        {
            var manager = new FragmentManager(null, this);
            manager.DispatchState(State);
            return manager;
        }

        internal FragmentManager Host { get; set; }

        internal bool Removing { get; set; }

        public LayoutInflater LayoutInflater => LayoutInflater.From(Activity);

        public string GetString(int resId) => Resources.GetString(resId);

        public void StartActivity(Intent intent) => Activity.StartActivity(intent);

        public void StartActivityForResult(Intent intent, int requestCode) => Activity.StartActivityForResult(intent, requestCode);

        public virtual void OnAttach(Context context) { }

        public virtual void OnCreate(Bundle savedInstanceState) { }

        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;

        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }

        public virtual void OnActivityCreated(Bundle savedInstanceState) { }

        public virtual void OnStart() { }

        public virtual void OnResume() { }

        public virtual void OnPause() { }

        public virtual void OnStop() { }

        public virtual void OnDestroyView() { }

        public virtual void OnDestroy() { }

        public virtual void OnDetach() { }

        public virtual void OnHiddenChanged(bool hidden) { }

        public virtual void OnActivityResult(int requestCode, int resultCode, Intent data) { }

        public virtual void OnCreateOptionsMenu(IMenu menu, MenuInflater inflater) { }

        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults) { }

        /// <summary>Brings the fragment to a state, calling its life-cycle methods on the way up or
        /// down; its child fragments follow.</summary>
        internal void MoveToState(int target, bool destroy)
        {
            while (State < target)
            {
                switch (State)
                {
                    case 0:
                        // Saved state is always passed as null to these callbacks. AndroidX passes
                        // the bundle saved before the fragment was recreated.
                        OnAttach(Activity);
                        OnCreate(null);
                        State = 1;
                        break;
                    case 1:
                        CreateView();
                        State = 2;
                        OnActivityCreated(null);
                        break;
                    case 2:
                        State = 3;
                        OnStart();
                        DialogStart();
                        break;
                    case 3:
                        State = 4;
                        OnResume();
                        break;
                }
                _childManager?.DispatchState(State);
            }
            while (State > target || (destroy && State > 0))
            {
                var next = State - 1;
                if (!destroy && next < target)
                    break;
                // Children follow down; they are destroyed only with their parent, and otherwise
                // keep their instances when the parent's view goes.
                _childManager?.DispatchState(next, destroy && next == 0);
                switch (State)
                {
                    case 4:
                        OnPause();
                        break;
                    case 3:
                        OnStop();
                        DialogStop();
                        break;
                    case 2:
                        DestroyView();
                        break;
                    case 1:
                        if (!destroy)
                            break;
                        OnDestroy();
                        OnDetach();
                        break;
                }
                State = next;
                if (State == 1 && !destroy)
                    break;
            }
        }

        void CreateView()
        {
            var container = Host.FindContainer(ContainerId);
            var inflater = LayoutInflater.From(Activity);
            View = OnCreateView(inflater, container, null);
            if (View != null)
            {
                if (container != null && View.Parent == null)
                    container.AddView(View);
                OnViewCreated(View, null);
            }
            DialogCreated();
        }

        void DestroyView()
        {
            OnDestroyView();
            if (View?.Parent is ViewGroup parent)
                parent.RemoveView(View);
            View = null;
        }

        internal virtual void DialogCreated() { }

        internal virtual void DialogStart() { }

        internal virtual void DialogStop() { }

        internal void CollectOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            if (IsHidden || State < 2)
                return;
            if (HasOptionsMenu)
                OnCreateOptionsMenu(menu, inflater);
            _childManager?.CollectOptionsMenu(menu, inflater);
        }

        internal bool DispatchOptionsItemSelected(IMenuItem item)
        {
            if (IsHidden || State < 2)
                return false;
            if (HasOptionsMenu && OnOptionsItemSelected(item))
                return true;
            return _childManager?.DispatchOptionsItemSelected(item) ?? false;
        }
    }

    public class DialogFragment : Fragment, IDialogInterface
    {
        public DialogFragment() { }

        protected DialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Dialog Dialog { get; private set; }

        public bool Cancelable { get; set; } = true;

        public bool ShowsDialog { get; set; } = true;

        bool _dismissed;

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity);

        public virtual void OnCancel(IDialogInterface dialog) { }

        public virtual void OnDismiss(IDialogInterface dialog) { }

        public void Show(FragmentManager manager, string tag)
        {
            _dismissed = false;
            manager.BeginTransaction().Add(this, tag).Commit();
        }

        public int Show(FragmentTransaction transaction, string tag)
        {
            _dismissed = false;
            return transaction.Add(this, tag).Commit();
        }

        public void Dismiss() => DismissInternal(false);

        public void DismissAllowingStateLoss() => DismissInternal(true);

        void DismissInternal(bool allowStateLoss)
        {
            if (_dismissed)
                return;
            _dismissed = true;
            Dialog?.Dismiss();
            Host?.BeginTransaction().Remove(this).CommitAllowingStateLoss();
        }

        void IDialogInterface.Cancel() => Dialog?.Cancel();

        void IDialogInterface.Dismiss() => Dismiss();

        internal override void DialogCreated()
        {
            if (!ShowsDialog)
                return;
            Dialog = OnCreateDialog(null);
            Dialog.SetCancelable(Cancelable);
            if (View != null)
                Dialog.SetContentView(View);
            Dialog.CancelListener = () => OnCancel(Dialog);
            Dialog.DismissListener = () =>
            {
                OnDismiss(Dialog);
                if (!_dismissed)
                    DismissInternal(true);
            };
        }

        internal override void DialogStart() => Dialog?.Show();

        /// <summary>
        /// Stopping dismisses the dialog with its dismiss listener cleared, and starting shows it
        /// again. AndroidX's DialogFragment only hides the dialog on stop.
        /// </summary>
        internal override void DialogStop()
        {
            if (Dialog != null && Dialog.IsShowing)
            {
                Dialog.DismissListener = null;
                Dialog.Dismiss();
            }
        }
    }

    public class FragmentActivity : Android.App.Activity
    {
        FragmentManager _fragments;

        public FragmentActivity() { }

        protected FragmentActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public FragmentManager SupportFragmentManager => _fragments ??= new FragmentManager(this, null);

        internal override void PerformCreate(Bundle state)
        {
            base.PerformCreate(state);
            SupportFragmentManager.DispatchState(2);
        }

        internal override void PerformStart()
        {
            base.PerformStart();
            SupportFragmentManager.DispatchState(3);
        }

        internal override void PerformResume()
        {
            base.PerformResume();
            SupportFragmentManager.DispatchState(4);
        }

        internal override void PerformPause()
        {
            SupportFragmentManager.DispatchState(3);
            base.PerformPause();
        }

        internal override void PerformStop()
        {
            SupportFragmentManager.DispatchState(2);
            base.PerformStop();
        }

        internal override void PerformDestroy()
        {
            SupportFragmentManager.DispatchState(0, true);
            base.PerformDestroy();
        }

        internal override void PerformCreateOptionsMenu(IMenu menu)
        {
            OnCreateOptionsMenu(menu);
            SupportFragmentManager.CollectOptionsMenu(menu, MenuInflater);
            OnPrepareOptionsMenu(menu);
        }

        internal override bool PerformOptionsItemSelected(IMenuItem item)
            => OnOptionsItemSelected(item) || SupportFragmentManager.DispatchOptionsItemSelected(item);

        /// <summary>Back pops the fragment back stack first; with none left the activity finishes.</summary>
        public override void OnBackPressed()
        {
            if (SupportFragmentManager.BackStackEntryCount > 0)
                SupportFragmentManager.PopBackStackImmediate();
            else
                base.OnBackPressed();
        }
    }

    /// <summary>Creates fragments by class name ([Register] name or full .NET name).</summary>
    public class FragmentFactory : Java.Lang.Object
    {
        public virtual Fragment Instantiate(Java.Lang.ClassLoader classLoader, string className)
        {
            var type = ResourceTable.FindClass(className)
                ?? throw new Java.Lang.RuntimeException($"Unable to instantiate fragment {className}: make sure class name exists");
            return (Fragment)Activator.CreateInstance(type, true);
        }
    }

    public class FragmentManager : Java.Lang.Object
    {
        public const int PopBackStackInclusive = 1;

        readonly FragmentActivity _activity;
        readonly List<Fragment> _added = new List<Fragment>();
        readonly List<BackStackRecord> _backStack = new List<BackStackRecord>();
        readonly List<FragmentTransaction> _pending = new List<FragmentTransaction>();
        bool _executing;

        internal FragmentManager(FragmentActivity activity, Fragment parent)
        {
            _activity = activity;
            ParentFragment = parent;
            // A child manager made after its parent moved up starts at the parent's state.
            _hostState = parent?.State ?? 0;
        }

        internal Fragment ParentFragment { get; }

        internal FragmentActivity HostActivity => _activity ?? ParentFragment?.Activity;

        /// <summary>The state fragments here may reach: the activity's, or the parent fragment's.</summary>
        int _hostState;

        public FragmentFactory FragmentFactory { get; set; } = new FragmentFactory();

        public IList<Fragment> Fragments => _added.Where(f => !f.Removing).ToList();

        public int BackStackEntryCount => _backStack.Count;

        public event EventHandler BackStackChanged;

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        public Fragment FindFragmentById(int id)
            => _added.LastOrDefault(f => !f.Removing && f.ContainerId == id && id != 0)
               ?? _added.LastOrDefault(f => !f.Removing && f.View != null && f.View.Id == id);

        /// <summary>An added fragment with the tag, else one the back stack keeps, as on the platform.</summary>
        public Fragment FindFragmentByTag(string tag) => tag == null ? null
            : _added.LastOrDefault(f => !f.Removing && f.Tag == tag) ?? _added.LastOrDefault(f => f.Tag == tag);

        internal ViewGroup FindContainer(int containerId)
        {
            if (containerId == 0)
                return null;
            var root = ParentFragment != null ? ParentFragment.View : HostActivity?.Window.DecorView;
            var container = root?.FindViewById(containerId) as ViewGroup;
            if (container == null)
                throw new Java.Lang.IllegalArgumentException($"No view found for id 0x{containerId:x} ({ResourceTable.NameOf(containerId) ?? "?"}) for fragment");
            return container;
        }

        internal void Enqueue(FragmentTransaction transaction)
        {
            _pending.Add(transaction);
            Device.Post(() => ExecutePendingTransactions());
        }

        public bool ExecutePendingTransactions()
        {
            if (_executing || _pending.Count == 0)
                return false;
            _executing = true;
            try
            {
                while (_pending.Count > 0)
                {
                    var transaction = _pending[0];
                    _pending.RemoveAt(0);
                    Run(transaction.Ops, false);
                    if (transaction.BackStackName != null || transaction.AddedToBackStack)
                    {
                        _backStack.Add(new BackStackRecord(transaction.BackStackName, transaction.Ops));
                        BackStackChanged?.Invoke(this, EventArgs.Empty);
                    }
                }
            }
            finally
            {
                _executing = false;
            }
            Device.Invalidate();
            return true;
        }

        /// <summary>Carries out (or, reversed, undoes) a transaction's operations.</summary>
        void Run(IList<Op> ops, bool reverse)
        {
            var sequence = reverse ? ops.Reverse() : ops;
            foreach (var op in sequence)
            {
                var kind = op.Kind;
                if (reverse)
                    kind = kind == OpKind.Add ? OpKind.Remove : OpKind.Add;
                if (kind == OpKind.Add)
                {
                    var f = op.Fragment;
                    if (f.Host != null && f.Host != this)
                        throw new Java.Lang.IllegalStateException("Fragment already added to another manager");
                    f.Host = this;
                    f.Removing = false;
                    f.ContainerId = op.ContainerId;
                    if (op.Tag != null)
                        f.Tag = op.Tag;
                    if (!_added.Contains(f))
                        _added.Add(f);
                    f.MoveToState(_hostState, false);
                }
                else
                {
                    var f = op.Fragment;
                    if (!_added.Contains(f))
                        continue;
                    // A fragment kept by the back stack loses only its view; otherwise it is destroyed.
                    var kept = !reverse && op.KeptByBackStack;
                    f.Removing = true;
                    f.MoveToState(kept ? 1 : 0, !kept);
                    if (!kept)
                    {
                        _added.Remove(f);
                        f.Host = null;
                    }
                }
            }
            HostActivity?.Let(a => Device.Post(() => Device.CreateOptionsMenu(a)));
        }

        internal void Expand(FragmentTransaction transaction)
        {
            // A replace removes what is in the container, then adds.
            var expanded = new List<Op>();
            foreach (var op in transaction.RawOps)
            {
                if (op.Kind == OpKind.Replace)
                {
                    foreach (var f in _added.Where(f => !f.Removing && f.ContainerId == op.ContainerId && f != op.Fragment).ToList())
                        expanded.Add(new Op(OpKind.Remove, f, op.ContainerId, null) { KeptByBackStack = transaction.AddedToBackStack });
                    expanded.Add(new Op(OpKind.Add, op.Fragment, op.ContainerId, op.Tag));
                }
                else
                {
                    expanded.Add(new Op(op.Kind, op.Fragment, op.ContainerId, op.Tag) { KeptByBackStack = transaction.AddedToBackStack });
                }
            }
            transaction.Ops = expanded;
        }

        public void PopBackStack() => Device.Post(() => PopBackStackImmediate());

        public void PopBackStack(string name, int flags) => Device.Post(() => PopBackStackImmediate(name, flags));

        public bool PopBackStackImmediate()
        {
            ExecutePendingTransactions();
            if (_backStack.Count == 0)
                return false;
            var record = _backStack[_backStack.Count - 1];
            _backStack.RemoveAt(_backStack.Count - 1);
            Run(record.Ops, true);
            BackStackChanged?.Invoke(this, EventArgs.Empty);
            Device.Invalidate();
            return true;
        }

        /// <summary>Pops down to the named entry (with the inclusive flag, that entry too); a null
        /// name with the flag pops everything.</summary>
        public bool PopBackStackImmediate(string name, int flags)
        {
            ExecutePendingTransactions();
            // A null name without the inclusive flag makes the index the stack's count, so nothing
            // is popped and false is returned; AndroidX pops the top entry instead. With a name
            // and the inclusive flag, only entries down to the last match go, while AndroidX also
            // pops the matching entries directly beneath it.
            var index = name == null ? (flags & PopBackStackInclusive) != 0 ? 0 : _backStack.Count
                : _backStack.FindLastIndex(r => r.Name == name) + ((flags & PopBackStackInclusive) != 0 ? 0 : 1);
            if (name != null && _backStack.FindLastIndex(r => r.Name == name) < 0)
                return false;
            var popped = false;
            while (_backStack.Count > index && _backStack.Count > 0)
            {
                var record = _backStack[_backStack.Count - 1];
                _backStack.RemoveAt(_backStack.Count - 1);
                Run(record.Ops, true);
                popped = true;
            }
            if (popped)
                BackStackChanged?.Invoke(this, EventArgs.Empty);
            return popped;
        }

        internal void DispatchState(int state, bool destroy = false)
        {
            _hostState = state;
            foreach (var f in _added.ToList())
            {
                if (f.Removing)
                    continue;
                f.MoveToState(state, destroy);
            }
            if (state >= 2)
                ExecutePendingTransactions();
        }

        internal void CollectOptionsMenu(IMenu menu, MenuInflater inflater)
        {
            foreach (var f in Fragments)
                f.CollectOptionsMenu(menu, inflater);
        }

        internal bool DispatchOptionsItemSelected(IMenuItem item) => Fragments.Any(f => f.DispatchOptionsItemSelected(item));

        internal enum OpKind { Add, Remove, Replace }

        internal sealed class Op
        {
            public Op(OpKind kind, Fragment fragment, int containerId, string tag)
            {
                Kind = kind;
                Fragment = fragment;
                ContainerId = containerId;
                Tag = tag;
            }

            public OpKind Kind { get; }
            public Fragment Fragment { get; }
            public int ContainerId { get; }
            public string Tag { get; }
            public bool KeptByBackStack { get; set; }
        }

        sealed class BackStackRecord
        {
            public BackStackRecord(string name, IList<Op> ops)
            {
                Name = name;
                Ops = ops;
            }

            public string Name { get; }
            public IList<Op> Ops { get; }
        }
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager _manager;
        bool _committed;

        internal FragmentTransaction(FragmentManager manager) { _manager = manager; }

        internal List<FragmentManager.Op> RawOps { get; } = new List<FragmentManager.Op>();

        internal IList<FragmentManager.Op> Ops { get; set; }

        internal string BackStackName { get; private set; }

        internal bool AddedToBackStack { get; private set; }

        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Add(containerViewId, fragment, null);

        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag)
        {
            RawOps.Add(new FragmentManager.Op(FragmentManager.OpKind.Add, fragment, containerViewId, tag));
            return this;
        }

        public FragmentTransaction Add(Fragment fragment, string tag) => Add(0, fragment, tag);

        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Replace(containerViewId, fragment, null);

        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag)
        {
            RawOps.Add(new FragmentManager.Op(FragmentManager.OpKind.Replace, fragment, containerViewId, tag));
            return this;
        }

        public FragmentTransaction Remove(Fragment fragment)
        {
            RawOps.Add(new FragmentManager.Op(FragmentManager.OpKind.Remove, fragment, fragment.ContainerId, null));
            return this;
        }

        public FragmentTransaction AddToBackStack(string name)
        {
            AddedToBackStack = true;
            BackStackName = name;
            return this;
        }

        /// <summary>
        /// Animations, transitions and reordering are ignored in this stub, and the transaction
        /// runs the same with or without them.
        /// </summary>
        public FragmentTransaction SetCustomAnimations(int enter, int exit) => this;

        public FragmentTransaction SetCustomAnimations(int enter, int exit, int popEnter, int popExit) => this;

        public FragmentTransaction SetTransition(int transit) => this;

        public FragmentTransaction SetReorderingAllowed(bool reorderingAllowed) => this;

        /// <summary>
        /// Show and Hide take effect at once, when called, rather than when the transaction runs,
        /// and they are not undone when the back stack pops. In AndroidX both are operations of the
        /// transaction: they run on commit, and a pop reverses them.
        /// </summary>
        public FragmentTransaction Show(Fragment fragment)
        {
            fragment.IsHidden = false;
            if (fragment.View != null)
                fragment.View.Visibility = ViewStates.Visible;
            fragment.OnHiddenChanged(false);
            return this;
        }

        public FragmentTransaction Hide(Fragment fragment)
        {
            fragment.IsHidden = true;
            if (fragment.View != null)
                fragment.View.Visibility = ViewStates.Gone;
            fragment.OnHiddenChanged(true);
            return this;
        }

        public int Commit()
        {
            if (_committed)
                throw new Java.Lang.IllegalStateException("commit already called");
            _committed = true;
            _manager.Expand(this);
            _manager.Enqueue(this);
            // The result is always 0 here. AndroidX returns the back stack entry's identifier when
            // AddToBackStack was called, and a negative number otherwise.
            return 0;
        }

        public int CommitAllowingStateLoss() => Commit();

        /// <summary>
        /// In this stub, CommitNow also runs every other pending transaction, and it accepts a
        /// transaction added to the back stack. AndroidX runs only this transaction, and throws
        /// IllegalStateException when AddToBackStack was called.
        /// </summary>
        public void CommitNow()
        {
            Commit();
            _manager.ExecutePendingTransactions();
        }

        public void CommitNowAllowingStateLoss() => CommitNow();
    }

    static class ObjectExtensions
    {
        internal static void Let<T>(this T value, Action<T> action) where T : class
        {
            if (value != null)
                action(value);
        }
    }
}
