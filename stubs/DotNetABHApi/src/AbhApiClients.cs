// Stand-in for DotNetABHApi's clients of the perks (ABH) membership service, written from the
// subscription screens that call them: which subscriptions count towards a consultant's membership,
// and the perk points a customer holds. Kept in memory for the life of the process.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace DotNetABHApi
{
    /// <summary>How long a client's answers may be reused.</summary>
    public enum CacheTime
    {
        None,
        UnlimitedRelative
    }

    /// <summary>The membership questions asked about a consultant's subscriptions.</summary>
    public interface IDotNetAbhApiClientItem
    {
        Task<bool> IsAbhSubscription(string consultantId, string subscriptionId);
    }

    /// <summary>One client per API, shared by everyone who asks for it.</summary>
    public static class BarrelApiClient<T> where T : class
    {
        private static readonly Dictionary<CacheTime, T> Clients = new Dictionary<CacheTime, T>();

        public static T Instance(CacheTime cacheTime)
        {
            lock (Clients)
            {
                if (!Clients.TryGetValue(cacheTime, out var client))
                {
                    client = (T)(object)new AbhApiClientItem();
                    Clients[cacheTime] = client;
                }
                return client;
            }
        }
    }

    /// <summary>
    /// The subscriptions enrolled in each consultant's membership.
    /// </summary>
    public sealed class AbhApiClientItem : IDotNetAbhApiClientItem
    {
        private static readonly Dictionary<string, HashSet<string>> Enrolled = new Dictionary<string, HashSet<string>>();

        public static void Enroll(string consultantId, string subscriptionId)
        {
            lock (Enrolled)
            {
                if (!Enrolled.TryGetValue(consultantId, out var subscriptions))
                    Enrolled[consultantId] = subscriptions = new HashSet<string>();
                subscriptions.Add(subscriptionId);
            }
        }

        public Task<bool> IsAbhSubscription(string consultantId, string subscriptionId)
        {
            lock (Enrolled)
            {
                return Task.FromResult(consultantId != null && subscriptionId != null
                                       && Enrolled.TryGetValue(consultantId, out var subscriptions)
                                       && subscriptions.Contains(subscriptionId));
            }
        }
    }

    /// <summary>The signed-in customer as the perks service knows them.</summary>
    public class AdhCustomer
    {
        public string ActiveDirectoryUserId { get; set; }

        public int PerkPoints { get; set; }
    }

    /// <summary>Perk points of each customer of the perks service.</summary>
    public static class AdhApiClient
    {
        private static readonly Dictionary<string, int> Points = new Dictionary<string, int>();

        /// <summary>The customer this device is signed in to the perks service as.</summary>
        public static string CurrentUserId { get; set; }

        public static Task<AdhCustomer> GetCurrentCustomerDeclinePerkPoints()
        {
            lock (Points)
            {
                var id = CurrentUserId;
                return Task.FromResult(new AdhCustomer
                {
                    ActiveDirectoryUserId = id,
                    PerkPoints = id != null && Points.TryGetValue(id, out var points) ? points : 0
                });
            }
        }

        /// <summary>Takes <paramref name="removed"/> points from the customer and gives <paramref name="added"/>.</summary>
        public static Task UpdatePerksPoints(string userId, int removed, int added, string reason, string referenceId, string category, string status)
        {
            if (string.IsNullOrEmpty(userId))
                throw new ArgumentException("No perks customer to credit.", nameof(userId));
            lock (Points)
            {
                Points.TryGetValue(userId, out var points);
                Points[userId] = points - removed + added;
            }
            return Task.CompletedTask;
        }
    }
}
