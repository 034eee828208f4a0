/*
 * One treatment recommendation for a single water test type. It holds the measured value or
 * boolean result, a priority, a title and texts, and a list of products. For each of three product
 * forms (tabs, solid and liquid) it also holds separate text, image, product id, name and price
 * fields.
 */
using Ralmevik.DTO.Constants;
using System.Collections.Generic;

namespace Ralmevik.DTO
{
    public class Prescription
    {
        public WaterTestType WaterTestType { get; set; }
        public PrescriptionImagePriority ProductFormPriority { get; set; }
        /// <summary>
        /// Null when the test reports no numeric reading. BooleanTestValue below is not nullable,
        /// unlike in WaterTestValueSummary, so a missing boolean reads as false.
        /// </summary>
        public float? WaterTestValue { get; set; }
        public bool BooleanTestValue { get; set; }
        /// <summary>
        /// Held as a string, not a number.
        /// </summary>
        public string PrescriptionPriority { get; set; }

        public string PrescriptionTitle { get; set; }

        public string PrescriptionSummary { get; set; }

        public string PrescriptionText { get; set; }

        public string WarningText { get; set; }

        public string Header { get; set; }

        public List<PrescriptionProduct> Products { get; set; }
        /// <summary>
        /// From here each form has its own set of fields. Only Liquid and Solid have warning text;
        /// tabs have none of their own.
        /// </summary>
        public string PrescriptionTextTabs { get; set; }
        public string PrescriptionTextLiquid { get; set; }
        public string PrescriptionTextSolid { get; set; }
        public string WarningTextLiquid { get; set; }
        public string WarningTextSolid { get; set; }
        public string TabsImageUrl { get; set; }
        public string SolidImageUrl { get; set; }
        public string LiquidImageUrl { get; set; }
        public string TabsProductId { get; set; }
        public string SolidProductId { get; set; }
        public string LiquidProductId { get; set; }
        public string TabsProductName { get; set; }
        public string SolidProductName { get; set; }
        public string LiquidProductName { get; set; }
        public float TabsProductPrice { get; set; }
        public float SolidProductPrice { get; set; }
        public float LiquidProductPrice { get; set; }
    }
}
