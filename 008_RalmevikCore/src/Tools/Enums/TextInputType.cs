/*
 * Input modes for text fields, with Default as 0. Several differ only in correction or
 * capitalisation, such as Note versus NoteNoCorrection.
 */
namespace Ralmevik.Core.Tools.Enums
{
    public enum TextInputType
    {
        Default,
        Numeric,
        Zip,
        Phone,
        Email,
        Password,
        NewPassword,
        Weight,
        CapSentences,
        Decimal,
        Note,
        NoteNoCorrection,
        TextNoCorrection,
        CapitalizeFirstLetter
    }
}
