/*
 * Declares ContentSlotService as an empty class with no fields or methods.
 */
using Ralmevik.Core.Interfaces;
using Ralmevik.Core.Tools.Extensions;
using Ralmevik.DTO;
using Ralmevik.DTO.Salesforce;
using Ralmevik.SAL;
using Newtonsoft.Json;


namespace Ralmevik.Core.Services;

public class ContentSlotService
{
}
