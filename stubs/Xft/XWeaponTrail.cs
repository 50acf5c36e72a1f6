// Stand-in for the Xft weapon-trail add-on (Xft.XWeaponTrail): the renderer of the fading ribbon
// behind a swung weapon. It draws nothing here; it holds whether it is on and its colour.
using UnityEngine;

namespace Xft
{
    public class XWeaponTrail : Behaviour
    {
        public Color MyColor = Color.white;
    }
}
