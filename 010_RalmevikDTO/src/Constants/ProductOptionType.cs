/*
 * Lists product option kinds, with warranty as the only one defined.
 */
namespace Ralmevik.DTO.Constants
{
    public enum ProductOptionType
    {

        WARRANTY
    }
}
