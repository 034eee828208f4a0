/*
 * Bundles the six entity stores so that consumers can take one dependency and reach each store
 * through a property. Every store arrives already constructed through the constructor. The setters
 * are private, so only this class could replace a store after construction.
 */
using Akavache;
using Ralmevik.Core.Interfaces;
using Microsoft.Extensions.Caching.Memory;

namespace Ralmevik.Core.Stores
{
  public class RootStore : IRootStore
  {
    public DefaultPoolProfileStore DefaultPoolProfileStore { get; private set; }
    public MaintenanceReminderStore MaintenanceReminderStore { get; private set; }
    public TreatmentPlanStore TreatmentPlanStore { get; private set; }
    public TreatmentStepStore TreatmentStepStore { get; private set; }
    public WaterTestStateStore WaterTestStateStore { get; private set; }
    public SearchSuggestionStore SearchSuggestionStore { get; private set; }

    /// <summary>
    /// The parameter order differs from the property order because search suggestions come before
    /// water test state here. Positional callers must follow this signature.
    /// </summary>
    public RootStore
    (
      DefaultPoolProfileStore defaultPoolProfileStore,
      MaintenanceReminderStore maintenanceReminderStore,
      TreatmentPlanStore treatmentPlanStore,
      TreatmentStepStore treatmentStepStore,
      SearchSuggestionStore searchSuggestionStore,
      WaterTestStateStore waterTestStateStore
      )
    {
      DefaultPoolProfileStore = defaultPoolProfileStore;
      MaintenanceReminderStore = maintenanceReminderStore;
      SearchSuggestionStore = searchSuggestionStore;
      TreatmentPlanStore = treatmentPlanStore;
      TreatmentStepStore = treatmentStepStore;
      WaterTestStateStore = waterTestStateStore;
    }
  }
}
