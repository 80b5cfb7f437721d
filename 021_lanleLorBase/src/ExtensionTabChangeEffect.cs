/*
 * Two options for how a tab change affects the connection controller.
 */
namespace lanleLor.Base
{
    public enum ExtensionTabChangeEffect
    {
        ConnectionControllerSetPropertyOffsetEqualToTabIndex,
        NoEffectOnConnectionController
    }
}
