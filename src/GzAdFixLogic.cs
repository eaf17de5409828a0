/*
 * Holds compile-time boolean switches for ad logic branches.
 */
using UnityEngine;

public class GzAdFixLogic  {
    public const bool AD_FIX_LOGIC_TRUE = true;
    public const bool AD_FIX_LOGIC_FALSE = true;//修正部分逻辑

}
