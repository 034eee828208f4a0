/*
 * Supplies a fixed list of State objects, each pairing a full name with its two-letter postal
 * code. It holds 51 entries, the 50 states plus the District of Columbia, in alphabetical order by
 * name. No territories are included, so a code such as PR is not found.
 */
using System.Collections.Generic;
using Ralmevik.DTO;

namespace Ralmevik.Core.Tools.Helpers
{
    /// <summary>
    /// Holds data only: there is no lookup method, so finding a state by code or name means
    /// scanning the list. Names are stored exactly as written, such as "District Of Columbia" with
    /// a capital O, so an exact comparison against another spelling fails.
    /// </summary>
    public static class USStates
    {
        /// <summary>
        /// A public, mutable static field: every caller shares the same List and the same State
        /// instances. Adding, removing, sorting or editing an entry changes it for the whole app,
        /// and assigning a new list replaces it everywhere. The list is built once, when the class
        /// is first used.
        /// </summary>
        public static List<State> States = new List<State>
        {
            new State{ StateName = "Alabama", StateCode="AL"},
            new State{ StateName = "Alaska", StateCode="AK"},
            new State{ StateName = "Arizona", StateCode="AZ"},
            new State{ StateName = "Arkansas", StateCode="AR"},
            new State{ StateName = "California", StateCode="CA"},
            new State{ StateName = "Colorado", StateCode="CO"},
            new State{ StateName = "Connecticut", StateCode="CT"},
            new State{ StateName = "Delaware", StateCode="DE"},
            new State{ StateName = "District Of Columbia", StateCode="DC"},
            new State{ StateName = "Florida", StateCode="FL"},
            new State{ StateName = "Georgia", StateCode="GA"},
            new State{ StateName = "Hawaii", StateCode="HI"},
            new State{ StateName = "Idaho", StateCode="ID"},
            new State{ StateName = "Illinois", StateCode="IL"},
            new State{ StateName = "Indiana", StateCode="IN"},
            new State{ StateName = "Iowa", StateCode="IA"},
            new State{ StateName = "Kansas", StateCode="KS"},
            new State{ StateName = "Kentucky", StateCode="KY"},
            new State{ StateName = "Louisiana", StateCode="LA"},
            new State{ StateName = "Maine", StateCode="ME"},
            new State{ StateName = "Maryland", StateCode="MD"},
            new State{ StateName = "Massachusetts", StateCode="MA"},
            new State{ StateName = "Michigan", StateCode="MI"},
            new State{ StateName = "Minnesota", StateCode="MN"},
            new State{ StateName = "Mississippi", StateCode="MS"},
            new State{ StateName = "Missouri", StateCode="MO"},
            new State{ StateName = "Montana", StateCode="MT"},
            new State{ StateName = "Nebraska", StateCode="NE"},
            new State{ StateName = "Nevada", StateCode="NV"},
            new State{ StateName = "New Hampshire", StateCode="NH"},
            new State{ StateName = "New Jersey", StateCode="NJ"},
            new State{ StateName = "New Mexico", StateCode="NM"},
            new State{ StateName = "New York", StateCode="NY"},
            new State{ StateName = "North Carolina", StateCode="NC"},
            new State{ StateName = "North Dakota", StateCode="ND"},
            new State{ StateName = "Ohio", StateCode="OH"},
            new State{ StateName = "Oklahoma", StateCode="OK"},
            new State{ StateName = "Oregon", StateCode="OR"},
            new State{ StateName = "Pennsylvania", StateCode="PA"},
            new State{ StateName = "Rhode Island", StateCode="RI"},
            new State{ StateName = "South Carolina", StateCode="SC"},
            new State{ StateName = "South Dakota", StateCode="SD"},
            new State{ StateName = "Tennessee", StateCode="TN"},
            new State{ StateName = "Texas", StateCode="TX"},
            new State{ StateName = "Utah", StateCode="UT"},
            new State{ StateName = "Vermont", StateCode="VT"},
            new State{ StateName = "Virginia", StateCode="VA"},
            new State{ StateName = "Washington", StateCode="WA"},
            new State{ StateName = "West Virginia", StateCode="WV"},
            new State{ StateName = "Wisconsin", StateCode="WI"},
            new State{ StateName = "Wyoming", StateCode="WY"}
        };
    }
}
