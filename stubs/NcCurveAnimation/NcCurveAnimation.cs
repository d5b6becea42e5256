// Stand-in for the effect kit's NcCurveAnimation component. Its curves are authored data that do
// not exist here, so it animates nothing; the game only switches it on and off (enabled) and
// removes it.
using UnityEngine;

public class NcCurveAnimation : MonoBehaviour
{
}
