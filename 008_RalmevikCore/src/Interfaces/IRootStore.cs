namespace Ralmevik.Core.Interfaces
{
	using Ralmevik.Core.Stores;

	/// <summary>
	/// Root store.
	/// </summary>
	public interface IRootStore
	{
		/// <summary>
		/// Gets the default pool profile store.
		/// </summary>
		/// <value>The default pool profile store.</value>
		DefaultPoolProfileStore DefaultPoolProfileStore
		{ 
			// The single store for the default pool profile, shared by everything that holds this
			// root store.
			get;
		}

		/// <summary>
		/// Gets the maintenance reminder store.
		/// </summary>
		/// <value>The maintenance reminder store.</value>
		MaintenanceReminderStore MaintenanceReminderStore
		{ 
			// Holds the maintenance reminder data.
			get;
		}

		/// <summary>
		/// Gets the treatment plan store.
		/// </summary>
		/// <value>The treatment plan store.</value>
		TreatmentPlanStore TreatmentPlanStore
		{ 
			// Holds treatment plans.
			get;
		}

		/// <summary>
		/// Gets the treatment step store.
		/// </summary>
		/// <value>The treatment step store.</value>
		TreatmentStepStore TreatmentStepStore
		{ 
			// Holds the individual steps of treatment plans.
			get;
		}

		/// <summary>
		/// Gets the water test state store.
		/// </summary>
		/// <value>The water test state store.</value>
		WaterTestStateStore WaterTestStateStore
		{
			// Holds the progress of a water test in progress, so it can be resumed.
			get;
		}

		/// <summary>
		/// Gets the search suggestion store.
		/// </summary>
		/// <value>The search suggestion store.</value>
		SearchSuggestionStore SearchSuggestionStore
		{
			// Holds saved product search suggestions.
			get;
		}
	}
}
