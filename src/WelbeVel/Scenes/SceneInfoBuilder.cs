/*
 * Declares a public class with no fields, properties or methods.
 */
namespace WelbeVel.Scenes
{
	using UnityEngine.SceneManagement;

	public class SceneInfoBuilder
	{
	}
}
