/*
 * Integer status codes for library lookups; zero means the descriptor was found.
 */
namespace LordeNo.MediaLibraries
{
    static class ErrorConstants
    {
        public const int ERR_BIB_NONE = 0;
        public const int ERR_BIB_DESC_RANGE = 1;
        public const int ERR_BIB_DESC_NOT_FOUND = 2;
    }
}
