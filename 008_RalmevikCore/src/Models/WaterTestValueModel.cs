/*
 * Chart point built from one water test value.
 */
namespace Ralmevik.Core.Models
{
    public class WaterTestValueModel
    {
        public float XValue { get; set; }
        public float? YValue { get; set; }

        public bool IsIdeal { get; set; }
        public bool IsHomeTest { get; set; }
        public string LocalTime { get; set; }
        public string ValueFormated { get; set; }
        public readonly DTO.WaterTestValue TestValue;
            
        public WaterTestValueModel(DTO.WaterTestValue testValue)
        {
            // X is the day component of LocalTime, 1 to 31.
            XValue = testValue.LocalTime.Day;
            YValue = testValue.Value;
            IsHomeTest = !testValue.IsStoreTest;
            TestValue = testValue;
            // In a custom format "/" is the culture's date separator, so the text can differ by
            // culture.
            LocalTime = testValue.LocalTime.ToString("MM/dd/yyyy");
            // One decimal place, e.g. 7.46 gives "7.5"; stays null when Value is null.
            if (YValue != null) ValueFormated = YValue.Value.ToString("F1");
        }
    }
}
