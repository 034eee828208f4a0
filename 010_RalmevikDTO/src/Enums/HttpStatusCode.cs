namespace Ralmevik.DTO.Enums
{
    /// <summary>
    /// Status of a backend calculation result, compared by name against its StatusCode text.
    /// </summary>
    public enum HttpStatusCode
    {
        OK = 200,
        BadRequest = 400,
        NotFound = 404,
        InternalServerError = 500
    }
}
