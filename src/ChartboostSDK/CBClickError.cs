/*
 * Error codes for a failed click, explicitly numbered zero through three.
 */
namespace ChartboostSDK {
    public enum CBClickError {
        UriInvalid = 0,
        UriUnrecognized = 1,
        AgeGateFailure = 2,
        Internal = 3
    }
}
