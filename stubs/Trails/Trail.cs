// Stand-in for PigeonCoopToolkit's Trail (the Better Trails plugin, not available here): it keeps
// whether it emits; nothing is drawn.
using UnityEngine;

namespace PigeonCoopToolkit.Effects.Trails
{
	public class Trail : MonoBehaviour
	{
		public bool Emit;
	}
}
