using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Static cache of textures loaded from Resources, shared across the whole app until
/// DeleteDictionnaryEntries is called.
/// </summary>
public class ZaltevikTextureManager {
	
	/**
 * Dictionnary for Textures
 */
	private static Dictionary<string, Texture2D> textureDictionnary = new Dictionary<string, Texture2D> ();
	
	/**
 * Method  to get a specific texture and save it in a dictionnary to improve performance on applications
 * @param _textureName is the name of the specific texture
 */
	public static Texture2D GetTexture (string _textureName)
	{
				return GetTexture (_textureName, true);
		}
	
	/**
 * Method  to get a specific texture and save it in a dictionnary to improve performance on applications
 * @param _textureName is the name of the specific texture
 * @param _defaultImage if we need to return a default image when the texture is not found!
 */
	public static Texture2D GetTexture (string _textureName, bool _defaultImage)
	{
		// A null name returns null and an empty name returns the fallback icon; neither result is
		// cached.
		if (_textureName == null) {
			return null;
		}
				if (_textureName.Equals (string.Empty)) {
						return (Texture2D)Resources.Load ("icon_prilaro", typeof(Texture2D));
				}
				// The first request decides what is cached: a missing texture requested with
				// _defaultImage false caches null, and later requests with true still return null.
				if (!textureDictionnary.ContainsKey (_textureName)) {
						textureDictionnary.Add (_textureName, loadTexture (_textureName, _defaultImage));
				}
		
				return textureDictionnary [_textureName];
		}
	
	/**
 * Method to delete all textures from the dictionnary
 */
	public static void DeleteDictionnaryEntries ()
	{
		// Only empties the cache; the Texture2D objects are not unloaded here.
		textureDictionnary.Clear ();
	}
	
	/**
 * Method to load texture in cache
 * @param path the path to load
 * @param _defaultImage if we need to load a default image when the texture is not found
 */
	private static Texture2D loadTexture (string path, bool _defaultImage)
	{
		if (path == null) {
			return null;
		}
		Texture2D texture2d = (Texture2D)Resources.Load (path, typeof(Texture2D));
		
		// '!texture2d' uses Unity's object truthiness, so a destroyed or missing texture counts as
		// absent.
		if (_defaultImage && !texture2d) {
			ZaltevikUtil.showLog ("Texture at path '" + path + "' doesn't exist...", 1);
			// loading the default icon
			texture2d = (Texture2D)Resources.Load ("icon_prilaro", typeof(Texture2D));
		}
		return texture2d;
	}
}
