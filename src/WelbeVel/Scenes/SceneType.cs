/*
 * Wraps one inspector-set string; scene lookups compare these strings, not asset identity.
 */
namespace WelbeVel.Scenes
{
	using UnityEngine;

	[CreateAssetMenu(fileName = "SceneType", menuName = "WelbeVel/Scenes/SceneType")]
	public class SceneType : ScriptableObject
    {
        [SerializeField]
        private string _type;

        public string Type
        {
            get { return _type; }
        }
    }
}
