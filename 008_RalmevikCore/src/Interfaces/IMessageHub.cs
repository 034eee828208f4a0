using System;
using MvvmCross.Plugin.Messenger;

namespace Ralmevik.Core.Interfaces
{
	/// <summary>
	/// Message hub.
	/// </summary>
	public interface IMessageHub : IMvxMessenger
	{
		/// <summary>
		/// Subscribe only once.
		/// </summary>
		/// <returns>The only once.</returns>
		/// <param name="subscriber">Subscriber.</param>
		/// <param name="action">Action.</param>
		/// <param name="onMainThread">If set to <c>true</c> on main thread.</param>
		/// <typeparam name="TStoreMessage">The 1st type parameter.</typeparam>
		MvxSubscriptionToken SubscribeOnlyOnce<TStoreMessage>(
			object subscriber,
			Action<TStoreMessage> action,
			bool onMainThread = false) where TStoreMessage: MvxMessage;
	}
}
