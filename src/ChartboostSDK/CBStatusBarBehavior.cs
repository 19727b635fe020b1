/*
 * Three status bar handling options, implicitly numbered zero to two in declaration order.
 */
namespace ChartboostSDK
{
  public enum CBStatusBarBehavior
  {
    Ignore,

    RespectButtons,

    Respect,
  }
}
