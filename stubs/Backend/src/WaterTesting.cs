// Stand-in for the integration API's water testing: the treatment plan follows from the readings
// sent and the pool (volume, sanitizer); tests are kept per pool for history, home and the PDF.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json.Linq;
using Ralmevik.DTO;
using Ralmevik.DTO.Constants;
using Ralmevik.DTO.Requests;
using Ralmevik.DTO.Responses;

namespace Ralmevik.Backend
{
    public sealed class WaterTesting
    {
        private const int DefaultGallons = 15000;

        private readonly BackendState _state;
        private readonly Integration _integration;

        public WaterTesting(BackendState state, Integration integration)
        {
            _state = state;
            _integration = integration;
        }

        // ---- endpoints ----

        public async Task<IResult> Submit(HttpContext context)
        {
            _integration.CheckBasic(context);
            var poolProfileId = Wire.Query(context, "pool_profile_id");
            var body = await Integration.ReadAsync<JObject>(context) ?? throw Integration.Error(422, "No readings were sent.");
            lock (_state.Gate)
            {
                var member = _integration.Member(context);
                WaterTestRecord record;
                if (poolProfileId != null)
                {
                    var pool = Integration.FindPool(member, poolProfileId);
                    var request = body.ToObject<WaterTestRequest>(Newtonsoft.Json.JsonSerializer.Create(Wire.Settings));
                    if (request.PoolProfileId != null && request.PoolProfileId != poolProfileId)
                    {
                        throw Integration.Error(422, "pool_profile_id in the body and the query differ.");
                    }
                    record = Readings(request);
                    record.PoolProfileId = pool.Id;
                    record.Plan = Plan(record, pool.SizeInGallons, SanitizerOf(pool.Sanitization), pool, pool.PoolType == PoolType.SpaOnly);
                }
                else
                {
                    var request = body.ToObject<WaterTestGuestRequest>(Newtonsoft.Json.JsonSerializer.Create(Wire.Settings));
                    record = Readings(request);
                    record.Plan = Plan(record, (int)(request.PoolVolume ?? 0), SanitizerOf(request.PoolSanitizerNo), null, request.PoolTypeNo == (int)PoolType.SpaOnly);
                }
                member.WaterTests.Add(record);
                return Wire.Json(new TreatmentPlanResponse { WaterTreatmentPlan = record.Plan });
            }
        }

        public IResult Latest(HttpContext context)
        {
            _integration.CheckBasic(context);
            var poolProfileId = Wire.Query(context, "pool_profile_id") ?? throw Integration.Error(422, "pool_profile_id is required.");
            lock (_state.Gate)
            {
                var member = _integration.Member(context);
                Integration.FindPool(member, poolProfileId);
                var latest = member.WaterTests.Where(t => t.PoolProfileId == poolProfileId).OrderByDescending(t => t.Timestamp).FirstOrDefault()
                    ?? throw Integration.Error(404, "Pool " + poolProfileId + " has no water test yet.");
                return Wire.Json(new TreatmentPlanResponse { WaterTreatmentPlan = latest.Plan });
            }
        }

        public IResult History(HttpContext context)
        {
            _integration.CheckBasic(context);
            var poolProfileId = Wire.Query(context, "pool_profile_id") ?? throw Integration.Error(422, "pool_profile_id is required.");
            var from = ParseDate(Wire.Query(context, "start_date"), DateTime.MinValue);
            var until = ParseDate(Wire.Query(context, "end_date"), DateTime.MaxValue);
            if (until < from)
            {
                throw Integration.Error(422, "end_date is before start_date.");
            }
            lock (_state.Gate)
            {
                var member = _integration.Member(context);
                Integration.FindPool(member, poolProfileId);
                var tests = member.WaterTests.Where(t => t.PoolProfileId == poolProfileId && t.Timestamp >= from && t.Timestamp <= until).OrderBy(t => t.Timestamp).ToList();
                // One entry per test type, holding that type's values from every test in the range (the history's series).
                var waterTests = tests.SelectMany(AsWaterTests).GroupBy(w => w.WaterTestType).Select(g => new WaterTest
                {
                    WaterTestType = g.Key, ResultId = g.Last().ResultId, PoolProfileId = poolProfileId, WaterTestValues = g.SelectMany(w => w.WaterTestValues).ToList()
                }).ToList();
                var scores = tests.Select(t => new WaterTestScore { TimeStamp = t.Timestamp, ResultsId = int.Parse(t.ResultsId, CultureInfo.InvariantCulture), Score = t.Plan.WaterTestScore }).ToList();
                var response = new WaterTestHistoryResponse
                {
                    RelateId = member.RelateId,
                    Pools = new List<Pool>
                    {
                        new Pool
                        {
                            PoolProfileId = poolProfileId,
                            WaterTestHistory = new Ralmevik.DTO.WaterTestHistory { StartDate = Clamp(from), EndDate = Clamp(until), WaterTests = waterTests, WaterTestScores = scores }
                        }
                    }
                };
                response.WaterTestHistory = new Ralmevik.DTO.Responses.WaterTestHistory { StartDate = Clamp(from), EndDate = Clamp(until), WaterTests = waterTests, WaterTestScores = scores };
                return Wire.Json(response);
            }
        }

        public IResult Pdf(HttpContext context)
        {
            _integration.CheckBasic(context);
            var poolProfileId = Wire.Query(context, "pool_profile_id") ?? throw Integration.Error(422, "pool_profile_id is required.");
            var resultsId = Wire.Query(context, "results_id") ?? throw Integration.Error(422, "results_id is required.");
            lock (_state.Gate)
            {
                var member = _integration.Member(context);
                var pool = Integration.FindPool(member, poolProfileId);
                var test = member.WaterTests.FirstOrDefault(t => t.PoolProfileId == poolProfileId && t.ResultsId == resultsId)
                    ?? throw Integration.Error(404, "No water test " + resultsId + " for pool " + poolProfileId + ".");
                var lines = new List<string>
                {
                    "Water Treatment Plan - " + pool.PoolName,
                    "Test " + test.ResultsId + " of " + test.Timestamp.ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture) + " UTC",
                    "Water quality score: " + test.Plan.WaterTestScore,
                    string.Empty
                };
                lines.AddRange(test.Values.Select(v => Label(v.Key) + ": " + v.Value.ToString("0.##", CultureInfo.InvariantCulture)));
                lines.Add(string.Empty);
                foreach (var p in test.Plan.Prescriptions.Where(p => !string.IsNullOrEmpty(p.PrescriptionText)))
                {
                    lines.Add(p.Header + ": " + p.PrescriptionTitle);
                    lines.Add("  " + p.PrescriptionText);
                    if (!string.IsNullOrEmpty(p.WarningText))
                    {
                        lines.Add("  Warning: " + p.WarningText);
                    }
                }
                return Wire.Bytes(SimplePdf(lines), "application/pdf");
            }
        }

        // ---- the rules ----

        private WaterTestRecord Readings(WaterTestGuestRequest r) => Readings(new WaterTestRequest
        {
            Ph = r.Ph, FreeAvailableChlorine = r.FreeAvailableChlorine, TotalAlkalinity = r.TotalAlkalinity, CyanuricAcid = r.CyanuricAcid,
            Copper = r.Copper, Iron = r.Iron, TDS = r.TDS, Phosphates = r.Phosphates, Bromine = r.Bromine, Calcium = r.Calcium,
            TotalChlorine = r.TotalChlorine, Biguanides = r.Biguanides, Salt = r.Salt, BlackAlgae = r.BlackAlgae, CloudyHazyWater = r.CloudyHazyWater,
            DarkOilyWaterRing = r.DarkOilyWaterRing, DirtyFilter = r.DirtyFilter, FreshFill = r.FreshFill, GreenYellowBrownAlgae = r.GreenYellowBrownAlgae,
            ScaleFormation = r.ScaleFormation, SurfaceStains = r.SurfaceStains, WaterFoaming = r.WaterFoaming
        });

        private WaterTestRecord Readings(WaterTestRequest r)
        {
            var record = new WaterTestRecord { ResultsId = _state.Next().ToString(CultureInfo.InvariantCulture), Timestamp = DateTime.UtcNow };
            void V(WaterTestType type, float? value)
            {
                if (value.HasValue)
                {
                    if (value.Value < 0 || float.IsNaN(value.Value))
                    {
                        throw Integration.Error(422, Label(type) + " cannot be negative.");
                    }
                    record.Values[type] = value.Value;
                }
            }
            void B(WaterTestType type, bool? value)
            {
                if (value == true)
                {
                    record.Problems[type] = true;
                }
            }
            V(WaterTestType.pH, r.Ph);
            V(WaterTestType.FreeAvailableChlorine, r.FreeAvailableChlorine);
            V(WaterTestType.AvailableChlorine, r.TotalChlorine);
            V(WaterTestType.Alkalinity, r.TotalAlkalinity);
            V(WaterTestType.CyanuricAcid, r.CyanuricAcid);
            V(WaterTestType.CalciumHardness, r.Calcium);
            V(WaterTestType.DissolvedSolids, r.TDS);
            V(WaterTestType.Phosphates, r.Phosphates);
            V(WaterTestType.Iron, r.Iron);
            V(WaterTestType.Copper, r.Copper);
            V(WaterTestType.Salt, r.Salt);
            V(WaterTestType.Bromine, r.Bromine);
            V(WaterTestType.Biguanides, r.Biguanides);
            B(WaterTestType.BlackAlgae, r.BlackAlgae);
            B(WaterTestType.GreenYellowBrownAlgae, r.GreenYellowBrownAlgae);
            B(WaterTestType.CloudyHazyWater, r.CloudyHazyWater);
            B(WaterTestType.WaterFoaming, r.WaterFoaming);
            B(WaterTestType.ScaleFormation, r.ScaleFormation);
            B(WaterTestType.SurfaceStains, r.SurfaceStains);
            B(WaterTestType.DarkOilyWaterRing, r.DarkOilyWaterRing);
            B(WaterTestType.DirtyFilter, r.DirtyFilter);
            B(WaterTestType.FreshFill, r.FreshFill);
            if (record.Values.Count == 0 && record.Problems.Count == 0)
            {
                throw Integration.Error(422, "A water test needs at least one reading.");
            }
            return record;
        }

        private string SanitizerOf(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return "Chlorine";
            }
            var match = _state.Seed.PoolOptions.Sanitizers.FirstOrDefault(s => s[0] == value || string.Equals(s[1], value, StringComparison.OrdinalIgnoreCase));
            return match?[1] ?? "Chlorine";
        }

        /// <summary>
        /// Each reading outside its range gives a prescription, in the order they should be
        /// applied (alkalinity, pH, hardness, stabilizer, sanitizer, then the rest), dosed for
        /// the pool's volume. The score starts at 100 and loses points per problem. Each range
        /// is the app's ideal range for the pool's type and sanitizer.
        /// </summary>
        public WaterTreatmentPlan Plan(WaterTestRecord test, int gallons, string sanitizer, PoolProfile pool, bool spa)
        {
            var volumeKnown = gallons > 0;
            var units = (volumeKnown ? gallons : DefaultGallons) / 10000.0;
            var salt = sanitizer.StartsWith("Salt", StringComparison.Ordinal);
            var prescriptions = new List<Prescription>();
            var score = 100;

            float? Value(WaterTestType t) => test.Values.TryGetValue(t, out var v) ? v : (float?)null;
            void Add(WaterTestType type, int penalty, string title, string summary, string text, string warning, params string[] chemicals)
            {
                score -= penalty;
                var products = chemicals.Select(c => _state.Seed.Products.FirstOrDefault(p => p.Chemical == c)).Where(p => p != null).ToList();
                var prescription = new Prescription
                {
                    WaterTestType = type,
                    WaterTestValue = Value(type),
                    BooleanTestValue = test.Problems.ContainsKey(type),
                    PrescriptionTitle = title,
                    PrescriptionSummary = summary,
                    PrescriptionText = text,
                    WarningText = warning,
                    Products = products.Select(p => new PrescriptionProduct { Name = p.Name, Link = p.InStoreOnly ? "In Store Only" : p.Id }).ToList(),
                    ProductFormPriority = PrescriptionImagePriority.Solid
                };
                foreach (var p in products)
                {
                    switch (p.Chemical)
                    {
                        case "chlorine_tabs":
                            prescription.TabsProductId = p.Id; prescription.TabsProductName = p.Name; prescription.TabsProductPrice = (float)p.Price;
                            prescription.TabsImageUrl = BackendState.ImageOf(p).Link; prescription.PrescriptionTextTabs = text;
                            break;
                        case "liquid_chlorine":
                            prescription.LiquidProductId = p.Id; prescription.LiquidProductName = p.Name; prescription.LiquidProductPrice = (float)p.Price;
                            prescription.LiquidImageUrl = BackendState.ImageOf(p).Link; prescription.PrescriptionTextLiquid = text;
                            break;
                        case var _ when prescription.SolidProductId != null:
                            // The step's first-named product is the one its text doses.
                            break;
                        default:
                            prescription.SolidProductId = p.Id; prescription.SolidProductName = p.Name; prescription.SolidProductPrice = (float)p.Price;
                            prescription.SolidImageUrl = BackendState.ImageOf(p).Link; prescription.PrescriptionTextSolid = text;
                            break;
                    }
                }
                prescriptions.Add(prescription);
            }
            string Lb(double pounds) => pounds < 1 ? Oz(pounds * 16) : pounds.ToString("0.#", CultureInfo.InvariantCulture) + " lb";
            string Oz(double ounces) => ounces.ToString("0.#", CultureInfo.InvariantCulture) + " oz";

            var ta = Value(WaterTestType.Alkalinity);
            if (ta < 80)
                Add(WaterTestType.Alkalinity, 10, "Raise Total Alkalinity", "Total alkalinity is low (" + ta + " ppm; ideal 80-120).",
                    "Add " + Lb((100 - ta.Value) / 10.0 * 1.5 * units) + " of Alkalinity Increaser, broadcast over the surface with the pump running.", null, "alkalinity_up");
            else if (ta > 120)
                Add(WaterTestType.Alkalinity, 10, "Lower Total Alkalinity", "Total alkalinity is high (" + ta + " ppm; ideal 80-120).",
                    "Add " + Lb((ta.Value - 100) / 10.0 * 1.6 * units) + " of pH Decreaser in the deep end; retest in 6 hours.", "Add acid slowly and never mix it with chlorine.", "ph_down");

            // Readings are floats: the limits are too, so a reading at a limit is in range.
            var ph = Value(WaterTestType.pH);
            if (ph < 7.2f)
                Add(WaterTestType.pH, 15, "Raise pH", "pH is low (" + ph + "; ideal 7.2-7.8).",
                    "Add " + Oz((7.5 - ph.Value) / 0.2 * 6 * units) + " of pH Increaser, dissolved in a bucket of pool water.", null, "ph_up");
            else if (ph > 7.8f)
                Add(WaterTestType.pH, 15, "Lower pH", "pH is high (" + ph + "; ideal 7.2-7.8).",
                    "Add " + Oz((ph.Value - 7.5) / 0.2 * 16 * units) + " of pH Decreaser near a return jet.", "Wait 4 hours before swimming.", "ph_down");

            var calcium = Value(WaterTestType.CalciumHardness);
            var caLow = spa ? 150 : 200;
            var caHigh = spa ? 250 : 400;
            if (calcium < caLow)
                Add(WaterTestType.CalciumHardness, 10, "Raise Calcium Hardness", "Calcium hardness is low (" + calcium + " ppm; ideal " + caLow + "-" + caHigh + ").",
                    "Add " + Lb((caLow + 50 - calcium.Value) / 10.0 * 1.25 * units) + " of Calcium Hardness Increaser, pre-dissolved.", null, "calcium_up");
            else if (calcium > caHigh)
                Add(WaterTestType.CalciumHardness, 10, "Lower Calcium Hardness", "Calcium hardness is high (" + calcium + " ppm; ideal " + caLow + "-" + caHigh + ").",
                    "Drain about " + Math.Round(Math.Min(0.5, (calcium.Value - (caLow + caHigh) / 2) / calcium.Value) * 100) + "% of the water and refill with fresh water.", "High hardness can scale surfaces and heaters.", "metal_out");

            var cya = Value(WaterTestType.CyanuricAcid);
            // As the app's ranges: chlorine 30-100, salt 50-100, and none (0) with bromine or biguanide.
            var cyaLow = salt ? 50 : sanitizer == "Chlorine" ? 30 : 0;
            var cyaHigh = cyaLow > 0 ? 100 : 0;
            if (cya < cyaLow)
                Add(WaterTestType.CyanuricAcid, 10, "Raise Stabilizer", "Stabilizer is low (" + cya + " ppm; ideal " + cyaLow + "-" + cyaHigh + ").",
                    "Add " + Oz((cyaLow + 10 - cya.Value) / 10.0 * 13 * units) + " of Stabilizer & Conditioner through the skimmer.", null, "stabilizer");
            else if (cya > cyaHigh)
                Add(WaterTestType.CyanuricAcid, 10, "Lower Stabilizer", "Stabilizer is high (" + cya + " ppm; ideal " + cyaLow + "-" + cyaHigh + ").",
                    "Drain about " + Math.Round(Math.Min(0.5, (cya.Value - (cyaLow + cyaHigh) / 2) / cya.Value) * 100) + "% of the water and refill.", "Chlorine works poorly above 100 ppm stabilizer.");

            if (sanitizer == "Bromine")
            {
                var br = Value(WaterTestType.Bromine);
                var brLow = spa ? 4 : 2;
                if (br < brLow)
                    Add(WaterTestType.Bromine, 15, "Raise Bromine", "Bromine is low (" + br + " ppm; ideal " + brLow + "-" + (brLow + 2) + ").",
                        "Shock with " + Lb(1 * units) + " of Shock Treatment, then keep the brominator filled.", null, "shock");
                else if (br > brLow + 2)
                    Add(WaterTestType.Bromine, 10, "Lower Bromine", "Bromine is high (" + br + " ppm; ideal " + brLow + "-" + (brLow + 2) + ").", "Turn the feeder down and let bromine fall to " + (brLow + 2) + " ppm.", "Do not swim above 10 ppm.");
            }
            else if (sanitizer == "Biguanides")
            {
                var bg = Value(WaterTestType.Biguanides);
                if (bg < 40)
                    Add(WaterTestType.Biguanides, 15, "Raise Biguanide", "Biguanide is low (" + bg + " ppm; ideal 40-50).",
                        "Add biguanide sanitizer to reach 45 ppm.", "Never use chlorine in a biguanide pool.");
                else if (bg > 50)
                    Add(WaterTestType.Biguanides, 5, "Lower Biguanide", "Biguanide is high (" + bg + " ppm; ideal 40-50).", "Stop adding biguanide and let it fall to 50 ppm.", null);
            }
            // The app ranges chlorine readings in a bromine pool too (chlorine shock also raises bromine).
            if (sanitizer != "Biguanides")
            {
                var fc = Value(WaterTestType.FreeAvailableChlorine);
                var tc = Value(WaterTestType.AvailableChlorine);
                var fcLow = spa ? 2 : 1;
                if (fc < fcLow)
                    Add(WaterTestType.FreeAvailableChlorine, 15, "Raise Free Chlorine", "Free chlorine is low (" + fc + " ppm; ideal " + fcLow + "-" + (fcLow + 3) + ").",
                        salt ? "Raise the chlorine generator output and add " + Oz((fcLow + 2 - fc.Value) * 2 * units) + " of Shock Treatment to catch up."
                             : sanitizer == "Bromine" ? "Add " + Oz((fcLow + 2 - fc.Value) * 2 * units) + " of Shock Treatment at dusk."
                             : "Add " + Oz((fcLow + 2 - fc.Value) * 2 * units) + " of Shock Treatment at dusk, then keep " + Math.Max(1, (int)Math.Ceiling(units)) + " chlorine tab(s) in the feeder.",
                        sanitizer == "Bromine" ? "Never put chlorine tabs in a brominator." : null, sanitizer == "Bromine" ? new[] { "shock" } : new[] { "shock", "chlorine_tabs", "liquid_chlorine" });
                else if (fc > fcLow + 3)
                    Add(WaterTestType.FreeAvailableChlorine, 10, "Lower Free Chlorine", "Free chlorine is high (" + fc + " ppm; ideal " + fcLow + "-" + (fcLow + 3) + ").",
                        salt ? "Turn the chlorine generator output down until chlorine is below " + (fcLow + 3) + " ppm." : "Remove tabs from the feeder and let sunlight lower chlorine below " + (fcLow + 3) + " ppm.",
                        "Do not swim until free chlorine is below " + (fcLow + 4) + " ppm.");
                if (fc.HasValue && tc.HasValue && tc.Value - fc.Value > 0.5)
                    Add(WaterTestType.AvailableChlorine, 10, "Break Combined Chlorine", "Combined chlorine is " + (tc.Value - fc.Value).ToString("0.#", CultureInfo.InvariantCulture) + " ppm.",
                        "Shock with " + Oz((tc.Value - fc.Value) * 10 * 2 * units) + " of Shock Treatment to reach breakpoint.", null, "shock");
                else if (tc < (spa ? 1.8f : 0.8f))
                    Add(WaterTestType.AvailableChlorine, 10, "Raise Total Chlorine", "Total chlorine is low (" + tc + " ppm; ideal " + (spa ? "1.8-5.2" : "0.8-4.2") + ").",
                        "Add " + Oz((fcLow + 2 - tc.Value) * 2 * units) + " of Shock Treatment at dusk.", null, "shock");
                else if (tc > (spa ? 5.2f : 4.2f))
                    Add(WaterTestType.AvailableChlorine, 10, "Lower Total Chlorine", "Total chlorine is high (" + tc + " ppm; ideal " + (spa ? "1.8-5.2" : "0.8-4.2") + ").",
                        "Let sunlight lower chlorine below " + (spa ? "5.2" : "4.2") + " ppm before adding more.", null);
            }

            if (salt)
            {
                // The pool's salt band ("Salt 3000-4500 ppm") gives the ideal range.
                var band = System.Text.RegularExpressions.Regex.Match(sanitizer, @"(\d+)-(\d+)");
                var low = band.Success ? int.Parse(band.Groups[1].Value, CultureInfo.InvariantCulture) : 2700;
                var high = band.Success ? int.Parse(band.Groups[2].Value, CultureInfo.InvariantCulture) : 3400;
                var ideal = "ideal " + low + "-" + high + ")";
                var s = Value(WaterTestType.Salt);
                if (s < low)
                    Add(WaterTestType.Salt, 10, "Raise Salt", "Salt is low (" + s + " ppm; " + ideal + ".",
                        "Add " + Lb((Math.Min(low + 500, high) - s.Value) * (volumeKnown ? gallons : DefaultGallons) * 8.34 / 1000000.0) + " of Pool Salt; brush until dissolved.", "Turn the chlorine generator off for 24 hours while salt dissolves.", "salt");
                else if (s > high)
                    Add(WaterTestType.Salt, 10, "Lower Salt", "Salt is high (" + s + " ppm; " + ideal + ".", "Drain part of the water and refill with fresh water.", null);
            }

            var phosphates = Value(WaterTestType.Phosphates);
            if (phosphates > 100)
                Add(WaterTestType.Phosphates, 5, "Remove Phosphates", "Phosphates are " + phosphates + " ppb (ideal under 100).",
                    "Add " + Oz(Math.Ceiling(phosphates.Value / 1000.0 * 32 * units)) + " of Phosphate Remover, then clean the filter after 48 hours.", null, "phosphate_remover");

            // Copper and iron are ranged apart (0-0.2 ppm each), so each gets its own step.
            foreach (var metal in new[] { WaterTestType.Copper, WaterTestType.Iron })
                if (Value(metal) > 0.2f)
                    Add(metal, 10, "Control Metals", (metal == WaterTestType.Copper ? "Copper" : "Iron") + " is present (" + Value(metal) + " ppm; ideal 0-0.2).",
                        "Add " + Oz(16 * units) + " of Metal Sequestrant, then " + Oz(4 * units) + " weekly.", "Metals can stain surfaces.", "metal_out");

            var tds = Value(WaterTestType.DissolvedSolids);
            if (tds > 2500)
                Add(WaterTestType.DissolvedSolids, 5, "Lower Total Dissolved Solids", "TDS is high (" + tds + " ppm; ideal 0-2500).", "Drain about a third of the water and refill.", null);

            if (test.Problems.ContainsKey(WaterTestType.GreenYellowBrownAlgae))
                Add(WaterTestType.GreenYellowBrownAlgae, 10, "Treat Algae", "Algae reported.",
                    "Brush the pool, add " + Oz(4 * units) + " of Shock Treatment (double dose) and " + Oz(16 * units) + " of Algaecide; run the filter 24 hours.", "Keep swimmers out until the water is clear.", "shock", "algaecide");
            if (test.Problems.ContainsKey(WaterTestType.BlackAlgae))
                Add(WaterTestType.BlackAlgae, 10, "Treat Black Algae", "Black algae reported.",
                    "Scrub spots with a steel brush, then add " + Oz(24 * units) + " of Algaecide and shock the pool.", null, "algaecide", "shock");
            if (test.Problems.ContainsKey(WaterTestType.CloudyHazyWater))
                Add(WaterTestType.CloudyHazyWater, 5, "Clear Cloudy Water", "Cloudy water reported.",
                    "Add " + Oz(8 * units) + " of Water Clarifier and run the filter continuously for 24 hours.", null, "clarifier");
            if (test.Problems.ContainsKey(WaterTestType.WaterFoaming))
                Add(WaterTestType.WaterFoaming, 5, "Stop Foaming", "Foaming reported.", "Shock the pool and use a non-foaming algaecide.", null, "shock");
            if (test.Problems.ContainsKey(WaterTestType.ScaleFormation))
                Add(WaterTestType.ScaleFormation, 5, "Prevent Scale", "Scale reported.", "Lower pH to 7.4 and add " + Oz(16 * units) + " of Metal Sequestrant.", null, "metal_out");
            if (test.Problems.ContainsKey(WaterTestType.SurfaceStains))
                Add(WaterTestType.SurfaceStains, 5, "Treat Stains", "Stains reported.", "Add " + Oz(16 * units) + " of Metal Sequestrant and brush the stains.", null, "metal_out");
            if (test.Problems.ContainsKey(WaterTestType.DarkOilyWaterRing))
                Add(WaterTestType.DarkOilyWaterRing, 5, "Remove Waterline Ring", "A waterline ring reported.", "Scrub the waterline and shock the pool.", null, "shock");
            if (test.Problems.ContainsKey(WaterTestType.DirtyFilter))
                Add(WaterTestType.DirtyFilter, 5, "Clean the Filter", "Dirty filter reported.", "Clean or backwash the filter and rinse cartridges.", null);
            if (test.Problems.ContainsKey(WaterTestType.FreshFill))
                Add(WaterTestType.FreshFill, 0, "Fresh Fill Start-up", "The pool was just filled.", "Add " + Oz(16 * units) + " of Metal Sequestrant first, then balance and stabilize.", null, "metal_out", "stabilizer");

            for (var i = 0; i < prescriptions.Count; i++)
            {
                prescriptions[i].Header = "Step " + (i + 1);
                prescriptions[i].PrescriptionPriority = (i + 1).ToString(CultureInfo.InvariantCulture);
            }
            if (!volumeKnown && prescriptions.Count > 0)
            {
                prescriptions[0].WarningText = ((prescriptions[0].WarningText ?? string.Empty) + " Doses assume " + DefaultGallons.ToString("N0", CultureInfo.InvariantCulture) + " gallons; set your pool size for exact amounts.").Trim();
            }
            // A reading in range gets a prescription with no text: the app reads a plan whose
            // prescriptions are all blank as balanced water, and an empty one as no test.
            prescriptions.AddRange(test.Values.Where(v => prescriptions.All(p => p.WaterTestType != v.Key)).Select(v => new Prescription { WaterTestType = v.Key, WaterTestValue = v.Value, BooleanTestValue = false }));
            return new WaterTreatmentPlan
            {
                ResultsId = test.ResultsId,
                WaterTestScore = Math.Max(0, score),
                Prescriptions = prescriptions,
                PoolProfile = pool,
                DateLastCached = DateTime.UtcNow
            };
        }

        public static IEnumerable<WaterTest> AsWaterTests(WaterTestRecord t)
        {
            foreach (var value in t.Values)
            {
                yield return new WaterTest
                {
                    WaterTestType = value.Key,
                    ResultId = t.ResultsId,
                    PoolProfileId = t.PoolProfileId,
                    WaterTestValues = new List<WaterTestValue> { new WaterTestValue { Timestamp = t.Timestamp, Value = value.Value, ResultsId = t.ResultsId } }
                };
            }
            foreach (var problem in t.Problems)
            {
                yield return new WaterTest
                {
                    WaterTestType = problem.Key,
                    ResultId = t.ResultsId,
                    PoolProfileId = t.PoolProfileId,
                    WaterTestValues = new List<WaterTestValue> { new WaterTestValue { Timestamp = t.Timestamp, BooleanTestValue = true, ResultsId = t.ResultsId } }
                };
            }
        }

        private static string Label(WaterTestType type) => Payments.EnumValue(type);

        private static DateTime Clamp(DateTime d) => d == DateTime.MinValue ? new DateTime(2000, 1, 1, 0, 0, 0, DateTimeKind.Utc) : d == DateTime.MaxValue ? DateTime.UtcNow : d;

        private static DateTime ParseDate(string value, DateTime fallback)
        {
            if (value == null)
            {
                return fallback;
            }
            if (DateTime.TryParseExact(value, "yyyyMMdd HHmmss.fff", CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out var exact))
            {
                return exact;
            }
            if (DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal | DateTimeStyles.AdjustToUniversal, out var loose))
            {
                return loose;
            }
            throw Integration.Error(422, "'" + value + "' is not a date (yyyyMMdd HHmmss.fff).");
        }

        /// <summary>A one-page PDF (Helvetica) holding the given lines.</summary>
        private static byte[] SimplePdf(IList<string> lines)
        {
            string Escape(string s) => new string(s.Where(c => c >= 32 && c < 127).ToArray()).Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
            var content = new StringBuilder("BT /F1 11 Tf 50 780 Td 14 TL\n");
            foreach (var line in lines.Take(52))
            {
                content.Append('(').Append(Escape(line)).Append(") Tj T*\n");
            }
            content.Append("ET\n");
            var objects = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 842] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
                "<< /Length " + Encoding.ASCII.GetByteCount(content.ToString()) + " >>\nstream\n" + content + "endstream"
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (var i = 0; i < objects.Length; i++)
            {
                offsets.Add(Encoding.ASCII.GetByteCount(pdf.ToString()));
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            var xref = Encoding.ASCII.GetByteCount(pdf.ToString());
            pdf.Append("xref\n0 ").Append(objects.Length + 1).Append("\n0000000000 65535 f \n");
            foreach (var offset in offsets)
            {
                pdf.Append(offset.ToString("D10", CultureInfo.InvariantCulture)).Append(" 00000 n \n");
            }
            pdf.Append("trailer\n<< /Size ").Append(objects.Length + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            return Encoding.ASCII.GetBytes(pdf.ToString());
        }
    }
}
