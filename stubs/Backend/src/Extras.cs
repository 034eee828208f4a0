// Stand-in for the remaining server parts the SAL calls: the member's water-testing devices
// (ws/rest/Mobile/devices/v1), the storefront's content assets and the data API's content slots,
// and the store-transaction query on the integration host.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json.Linq;
using Ralmevik.DTO;
using Ralmevik.DTO.Enums;
using Ralmevik.DTO.Responses;

namespace Ralmevik.Backend
{
    public sealed class Devices
    {
        private readonly BackendState _state;
        private readonly Integration _integration;

        public Devices(BackendState state, Integration integration)
        {
            _state = state;
            _integration = integration;
        }

        public IResult List(HttpContext context)
        {
            _integration.CheckBasic(context);
            lock (_state.Gate)
            {
                return Wire.Json(new DeviceListResponse { Devices = Owner(context).Devices.ToList() });
            }
        }

        public IResult Get(HttpContext context, string id)
        {
            _integration.CheckBasic(context);
            lock (_state.Gate)
            {
                return Wire.Json(new DeviceResponse { Device = Find(Owner(context), id) });
            }
        }

        public async Task<IResult> Save(HttpContext context)
        {
            _integration.CheckBasic(context);
            var device = await Integration.ReadAsync<Device>(context) ?? throw Integration.Error(422, "The device is missing.");
            lock (_state.Gate)
            {
                var member = Owner(context);
                Check(device);
                if (member.Devices.Any(d => !string.IsNullOrEmpty(device.Device_Serial) && d.Device_Serial == device.Device_Serial))
                {
                    throw Integration.Error(422, "Device " + device.Device_Serial + " is already registered.");
                }
                if (!string.IsNullOrEmpty(device.Pool_ID))
                {
                    Integration.FindPool(member, device.Pool_ID);
                }
                var now = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                device.ID = "D" + _state.Next();
                device.Relate_ID = member.RelateId;
                device.GUID ??= Guid.NewGuid().ToString();
                device.Device_Added_Date_Time = now;
                device.Device_Updated_Date_Time = now;
                device.Active ??= "true";
                member.Devices.Add(device);
                return Wire.Json(device);
            }
        }

        public async Task<IResult> Update(HttpContext context, string id)
        {
            _integration.CheckBasic(context);
            var device = await Integration.ReadAsync<Device>(context) ?? throw Integration.Error(422, "The device is missing.");
            lock (_state.Gate)
            {
                var member = Owner(context);
                var old = Find(member, id);
                Check(device);
                if (!string.IsNullOrEmpty(device.Pool_ID))
                {
                    Integration.FindPool(member, device.Pool_ID);
                }
                device.ID = old.ID;
                device.Relate_ID = member.RelateId;
                device.GUID = old.GUID;
                device.Device_Added_Date_Time = old.Device_Added_Date_Time;
                device.Device_Updated_Date_Time = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                member.Devices[member.Devices.IndexOf(old)] = device;
                return Wire.Json(device);
            }
        }

        private MemberRecord Owner(HttpContext context)
        {
            var member = _integration.Member(context);
            if (member.RelateId == null)
            {
                throw Integration.Error(401, "Devices need a member.");
            }
            return member;
        }

        private static void Check(Device device)
        {
            if (string.IsNullOrWhiteSpace(device.DeviceName) && string.IsNullOrWhiteSpace(device.Device_Serial))
            {
                throw Integration.Error(422, "A device needs a name or a serial number.");
            }
        }

        private static Device Find(MemberRecord member, string id)
            => member.Devices.FirstOrDefault(d => d.ID == id) ?? throw Integration.Error(404, "No device " + id + ".");
    }

    public sealed class Content
    {
        private readonly BackendState _state;
        private readonly ShopCustomers _customers;

        public Content(BackendState state, ShopCustomers customers)
        {
            _state = state;
            _customers = customers;
        }

        public IResult Asset(HttpContext context, string id)
        {
            _customers.CheckClient(context);
            if (id.StartsWith("(") && id.EndsWith(")"))
            {
                var ids = id.Substring(1, id.Length - 2).Split(',', StringSplitOptions.RemoveEmptyEntries);
                var found = _state.Seed.ContentAssets.Where(a => ids.Contains(a.Id)).Select(AssetJson).ToList();
                return Raw(new JObject { ["_v"] = "20.4", ["_type"] = "content_result", ["count"] = found.Count, ["data"] = new JArray(found), ["total"] = found.Count });
            }
            var asset = _state.Seed.ContentAssets.FirstOrDefault(a => a.Id == id)
                ?? throw new ShopFault(404, "ContentNotFoundException", "No content asset '" + id + "'.");
            return Raw(AssetJson(asset));
        }

        /// <summary>Slot configurations matching every "is" term of the bool query (all of them when the query is empty).</summary>
        public async Task<IResult> SearchSlotConfigurations(HttpContext context)
        {
            _customers.CheckClient(context);
            var body = await Wire.ReadAsync<JObject>(context) ?? new JObject();
            // Each term_query contributes only its first field and first value, and its operator
            // is never read, so every term acts as an equality test and any other kind of query
            // under must is skipped; the storefront data API instead applies the operator each
            // term names and takes every value it lists.
            var terms = (body["query"]?["bool_query"]?["must"] as JArray ?? new JArray())
                .Select(t => t["term_query"])
                .Where(t => t != null)
                .Select(t => (Field: t["fields"]?.FirstOrDefault()?.ToString(), Value: t["values"]?.FirstOrDefault()?.ToString()))
                .ToList();
            var hits = _state.Seed.Slots
                .SelectMany(s => s.Configurations.Select(c => (Slot: s, Config: c)))
                .Where(x => terms.All(t => t.Field switch
                {
                    "slot_id" => x.Slot.SlotId == t.Value,
                    "context" => x.Slot.Context == t.Value,
                    "context_id" => x.Config.ContextId == t.Value,
                    _ => true
                }))
                .Select(x => ConfigurationJson(x.Slot, x.Config))
                .ToList();
            // The result always reports start 0 and holds every hit, and any start or count in the
            // request body is ignored; the storefront data API instead pages search results by the
            // start and count the request gives.
            return Raw(new JObject
            {
                ["_v"] = "20.4",
                ["_type"] = "slot_configuration_search_result",
                ["count"] = hits.Count,
                ["hits"] = new JArray(hits),
                ["select"] = body["select"] ?? "(**)",
                ["start"] = 0,
                ["total"] = hits.Count
            });
        }

        public IResult Slot(HttpContext context, string slotId)
        {
            _customers.CheckClient(context);
            var slot = _state.Seed.Slots.FirstOrDefault(s => s.SlotId == slotId)
                ?? throw new ShopFault(404, "SlotNotFoundException", "No slot '" + slotId + "'.");
            return Raw(new JObject
            {
                ["_v"] = "20.4",
                ["_type"] = "slot",
                ["slot_id"] = slot.SlotId,
                ["context_type"] = slot.Context,
                ["description"] = slot.SlotId,
                ["link"] = "sites/lpm_site/slots/" + slot.SlotId,
                ["slot_configurations"] = new JArray(slot.Configurations.Select(c => ConfigurationJson(slot, c)))
            });
        }

        private static JObject AssetJson(SeedContentAsset a) => new JObject
        {
            ["_v"] = "20.4",
            ["_type"] = "content",
            ["id"] = a.Id,
            ["name"] = a.Name,
            ["c_body"] = a.Body
        };

        private static JObject ConfigurationJson(SeedSlot slot, SeedSlotConfiguration c) => new JObject
        {
            ["_type"] = "slot_configuration",
            ["configuration_id"] = c.ConfigurationId,
            ["slot_id"] = slot.SlotId,
            ["context"] = slot.Context,
            ["context_id"] = c.ContextId,
            ["default"] = c.Default,
            ["enabled"] = true,
            ["assignment_information"] = new JObject { ["_type"] = "slot_configuration_assignment_information", ["active"] = true, ["enabled"] = true, ["schedule_type"] = "none" },
            ["slot_content"] = new JObject { ["_type"] = "slot_content", ["type"] = "content_assets", ["content_asset_ids"] = new JArray(c.ContentAssetIds) }
        };

        private static IResult Raw(JObject json) => new WireResult(200, json.ToString(Newtonsoft.Json.Formatting.None), "application/json; charset=utf-8", null);
    }

    public sealed class StoreTransactions
    {
        private readonly BackendState _state;
        private readonly Integration _integration;

        public StoreTransactions(BackendState state, Integration integration)
        {
            _state = state;
            _integration = integration;
        }

        /// <summary>The body is the relate id as plain text; the answer lists that customer's orders picked up in store.</summary>
        public async Task<IResult> Query(HttpContext context)
        {
            _integration.CheckBasic(context);
            var relateId = (await Wire.ReadBodyAsync(context)).Trim().Trim('"');
            lock (_state.Gate)
            {
                var customer = _state.Customers.Values.FirstOrDefault(c => c.Customer.CRelateCustomerID == relateId)
                    ?? throw Integration.Error(404, "No member with relate id " + relateId + ".");
                var transactions = _state.Orders.Values
                    .Where(o => o.OwnerId == customer.Customer.CustomerId)
                    .Select(o => o.Order)
                    .Where(o => o.ProductItems.Any(i => i.DeliveryMethod == DeliveryMethod.PickUpAtStore))
                    .OrderByDescending(o => o.CreationDate)
                    .Select(o => new Transaction
                    {
                        TransactionId = o.Id,
                        Type = o.Status == Ralmevik.DTO.Salesforce.OrderStatusEnum.Cancelled ? "Return" : "Sale",
                        CreatedDate = o.CreationDate,
                        StoreId = o.ProductItems.First(i => i.DeliveryMethod == DeliveryMethod.PickUpAtStore).FromStoreId,
                        Total = (decimal)o.OrderTotal,
                        OrderItemList = o.ProductItems.Select(i => new TransactionItem { Product_SKU = i.ProductId, Product_ProductCode = i.ProductId, Quantity = i.Quantity }).ToList()
                    })
                    .ToList();
                return Wire.Json(new StoreTransactionsResponses { CustomerId = relateId, Transactions = transactions });
            }
        }
    }
}
