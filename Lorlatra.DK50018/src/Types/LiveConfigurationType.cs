/*
 * Lists live adjustment actions, implicitly numbered 0 to 3 in declaration order.
 */
namespace Lorlatra.DK50018.Types;
public enum LiveConfigurationType {
    ApplyEffects,
    ApplyFlash_FadeSpeed,
    ApplyPulseSpeed,
    CancelAdjustment,
}
