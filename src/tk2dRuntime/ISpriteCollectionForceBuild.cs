using UnityEngine;

namespace tk2dRuntime
{
	/// <summary>
	/// Lets a build step ask whether an object uses a sprite collection and rebuild it if so.
	/// </summary>
	public interface ISpriteCollectionForceBuild
	{
		// Returns true if uses Sprite Collection
		bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection);
		// Perform build
		void ForceBuild();
	}
}
