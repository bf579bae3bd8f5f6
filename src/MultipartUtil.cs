/*
 * Assembles a character's look at runtime by writing part textures into regions of one shared main
 * texture and by swapping face and hair models under the head bone. Several entry points feed the
 * same two primitives: a random build, a build from saved worn item IDs, a build from explicit
 * IDs, and one-part Replace calls. Texture parts go through CopyTexture and then Apply, and model
 * parts go through ReplaceModel or AttachExportedObj. Awake must run first, because it fills the
 * resource path lists that the random and default lookups index into.
 */
using UnityEngine;
using System.Collections;

/*----- MultipartUtil -----*/

public class MultipartUtil : MonoBehaviour {
	// Multipart Texture Size..
	protected int _texSizeSmall	= 64;
	/// <summary>
	/// Besides sizes, these values serve as pixel offsets of each part's region in the main
	/// texture: skin (0,128), shirts (128,128), pants (0,0), socks (192,64), shoes (128,0).
	/// </summary>
	protected int _texSizeMid	= 128;
	protected int _texSizeMid1	= 192;
	protected int _texSizeBig	= 256;

	// Properities...
	protected string _texObjPath = "Box030";
	/// <summary>
	/// Bone path resolved with Transform.Find from the character root; face and hair models are
	/// parented under this transform.
	/// </summary>
	protected string _headObjPath = "Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Neck/Bip001 Head";
	
	/// <summary>
	/// Resources paths per part, filled in Awake; index 0 of each list is the fallback used by the
	/// saved and by-ID builds.
	/// </summary>
	protected System.Collections.ArrayList _faceModelFiles	= new System.Collections.ArrayList();
	protected System.Collections.ArrayList _hairModelFiles	= new System.Collections.ArrayList();

	protected System.Collections.ArrayList _skinTexFiles	= new System.Collections.ArrayList();
	protected System.Collections.ArrayList _shirtsTexFiles	= new System.Collections.ArrayList();
	protected System.Collections.ArrayList _pantsTexFiles	= new System.Collections.ArrayList();
	protected System.Collections.ArrayList _socksTexFiles	= new System.Collections.ArrayList();
	protected System.Collections.ArrayList _shoesTexFiles	= new System.Collections.ArrayList();

	// Awake
	protected void Awake() {
		// Each Awake overwrites the static reference, so the last component to wake is the one
		// other code reaches.
		instance = this;
		
		_skinTexFiles.Add("Skin/skin1");
		_skinTexFiles.Add("Skin/skin_black");
		_skinTexFiles.Add("Skin/skin_realblack");
		_skinTexFiles.Add("Skin/skin_white");
		_skinTexFiles.Add("Skin/skin_zombie");

		_faceModelFiles.Add("Face/Face1");
		_faceModelFiles.Add("Face/Face2");
		_faceModelFiles.Add("Face/Face3");
		_faceModelFiles.Add("Face/Face4");
		_faceModelFiles.Add("Face/Face5");

		_hairModelFiles.Add("Hair/Hair1");
		_hairModelFiles.Add("Hair/Hair2");
		_hairModelFiles.Add("Hair/Hair3");
		_hairModelFiles.Add("Hair/Hair4");
		_hairModelFiles.Add("Hair/Hair5");
		_hairModelFiles.Add("Hair/Hair6_Bear");
		_hairModelFiles.Add("Hair/Hair7_Zombie");
		
		_shirtsTexFiles.Add("Shirts/cloth");
		_shirtsTexFiles.Add("Shirts/cloth2");
		_shirtsTexFiles.Add("Shirts/cloth3");
		_shirtsTexFiles.Add("Shirts/cloth4");
		_shirtsTexFiles.Add("Shirts/cloth5");
		_shirtsTexFiles.Add("Shirts/cloth6");

		_pantsTexFiles.Add("pants/pants");
		_pantsTexFiles.Add("pants/pants2");
		_pantsTexFiles.Add("pants/pants3");
		_pantsTexFiles.Add("pants/pants4");
		_pantsTexFiles.Add("pants/pants5");
		_pantsTexFiles.Add("pants/pants6");
		
		_socksTexFiles.Add("Socks/socks");
		_socksTexFiles.Add("Socks/socks2");
		_socksTexFiles.Add("Socks/socks3");
		_socksTexFiles.Add("Socks/socks4");
		
		_shoesTexFiles.Add("Shoes/foot");
		_shoesTexFiles.Add("Shoes/foot2");
		_shoesTexFiles.Add("Shoes/foot3");
	}
	
	// BuildRandomChar
	public void BuildRandomChar(GameObject targetChar) {
		Transform targetTM = targetChar.transform;
		// Both lookups are relative to the character root, so the head and texture objects must
		// sit at these exact paths.
		Transform headTM = targetTM.Find(_headObjPath);
		Transform texTM = targetTM.Find(_texObjPath);
		
		if (headTM == null) {
			Debug.Log("There is no Obj(" + _headObjPath + ")");
		}
		
		// The texture object's renderer material supplies the main texture that every part is
		// painted into.
		Renderer texRenderer = texTM.renderer;
		if (texRenderer == null) {
			Debug.Log("There is no Renderer in " + _texObjPath);
			return;
		}
		
		Texture2D mainTex = (Texture2D)texRenderer.material.mainTexture;
		
		// Every argument is chosen independently, and the two model arguments are already
		// instantiated before BuildCharacter runs.
		BuildCharacter(mainTex,
					   GetRandomTex(_skinTexFiles),
					   GetRandomTex(_shirtsTexFiles),
					   GetRandomTex(_pantsTexFiles),
					   GetRandomTex(_socksTexFiles),
					   GetRandomTex(_shoesTexFiles),
					   headTM,
					   GetRandomModel(_hairModelFiles),
					   GetRandomModel(_faceModelFiles)
					  );
	}
	
	/// <summary>
	/// Reads the worn item ID for wear slots 0 to 5 in the order face, hair, skin, shirts, pants,
	/// shoes, and applies each with the same offsets BuildCharacter uses.
	/// </summary>
	public void BuildCharacterAsSaved(GameObject targetChar) {
		ReplaceModelToSaved(targetChar, 0, "Face/", (string)_faceModelFiles[0], "Face");
		ReplaceModelToSaved(targetChar, 1, "Hair/", (string)_hairModelFiles[0], "Hair");
		
		ReplaceTextureToSaved(targetChar, 2, "Skin/",	(string)_skinTexFiles[0],	0,				_texSizeMid);
		ReplaceTextureToSaved(targetChar, 3, "Shirts/", (string)_shirtsTexFiles[0], _texSizeMid,	_texSizeMid);
		ReplaceTextureToSaved(targetChar, 4, "Pants/",	(string)_pantsTexFiles[0],	0,				0);
		ReplaceTextureToSaved(targetChar, 5, "Shoes/",	(string)_shoesTexFiles[0],	_texSizeMid,	0);
	}
	
	protected void ReplaceModelToSaved(GameObject targetChar, int wearPos, string folderName, string defaultResourceName, string objNameToRemove) {
		// The slot number is only used to read the saved item ID, which is then handled exactly as
		// in BuildCharacterByItemsID.
		int wearedItem = SaveData.GetWearedItemID(wearPos);
		ReplaceModelByID(targetChar, wearedItem, folderName, defaultResourceName, objNameToRemove);
	}
	
	protected void ReplaceTextureToSaved(GameObject targetChar, int wearPos, string folderName, string defaultResourceName, int offsetX, int offsetY) {
		int wearedItem = SaveData.GetWearedItemID(wearPos);
		ReplaceTextureByID(targetChar, wearedItem, folderName, defaultResourceName, offsetX, offsetY);
	}

	/// <summary>
	/// Face and hair are model swaps and the other four are texture writes, each using the first
	/// entry of its list as the default resource.
	/// </summary>
	public void BuildCharacterByItemsID(GameObject targetChar, int faceID, int hairID, int skinID, int jerseyID, int pantsID, int shoesID) {
		ReplaceModelByID(targetChar,	faceID,		"Face/",	(string)_faceModelFiles[0], 	"Face");
		ReplaceModelByID(targetChar,	hairID,		"Hair/",	(string)_hairModelFiles[0], 	"Hair");
		
		ReplaceTextureByID(targetChar,	skinID,		"Skin/",	(string)_skinTexFiles[0],		0,				_texSizeMid);
		ReplaceTextureByID(targetChar,	jerseyID,	"Shirts/",	(string)_shirtsTexFiles[0],		_texSizeMid,	_texSizeMid);
		ReplaceTextureByID(targetChar,	pantsID,	"Pants/",	(string)_pantsTexFiles[0],		0,				0);
		ReplaceTextureByID(targetChar,	shoesID,	"Shoes/",	(string)_shoesTexFiles[0],		_texSizeMid,	0);
	}
	
	protected void ReplaceModelByID(GameObject targetChar, int itemID, string folderName, string defaultResourceName, string objNameToRemove) {
		ShopItemInfo[] items = ShopData.instance.items;
		if (itemID >= 0 && itemID < items.Length) {
		} else {
			// An ID outside the shop item array, such as -1 or items.Length, loads the default
			// resource for that part.
			ReplaceModel(targetChar, defaultResourceName, objNameToRemove);
		}
	}
	
	protected void ReplaceTextureByID(GameObject targetChar, int itemID, string folderName, string defaultResourceName, int offsetX, int offsetY) {
		ShopItemInfo[] items = ShopData.instance.items;
		if (itemID >= 0 && itemID < items.Length) {
		} else {
			ReplaceTexture(targetChar, defaultResourceName, offsetX, offsetY);
		}
	}
	
	// BuildCharacter
	public void BuildCharacter(Texture2D mainTex, Texture2D skinTex, Texture2D shirtsTex, Texture2D pantsTex, Texture2D socksTex, Texture2D shoesTex, Transform headTM, GameObject hairModel, GameObject faceModel) {
		// Without a main texture there is nothing to paint into, so neither the textures nor the
		// head models are touched.
		if (mainTex == null) {
			return;
		}
		
		// 메인 텍스처에 복사.. 합성 및 덮어쓰기.. 그리고 Apply
		
		CopyTexture(mainTex, skinTex,	0,				_texSizeMid);
		// Copies run in sequence, so where two regions overlap, the part copied later shows on
		// top.
		CopyTexture(mainTex, shirtsTex, _texSizeMid,	_texSizeMid);
		
		CopyTexture(mainTex, pantsTex,	0,				0);
		// Socks start at (192,64), inside the area that the pants copy at (0,0) may cover, so they
		// are written after the pants.
		CopyTexture(mainTex, socksTex,	_texSizeMid1,	_texSizeSmall);
		
		CopyTexture(mainTex, shoesTex,	_texSizeMid,	0);
		
		// SetPixel changes only the CPU copy; Apply uploads all five writes at once, and false
		// skips regenerating mipmaps.
		mainTex.Apply(false);

		// Head Replacement
		AttachExportedObj(headTM, hairModel.transform);
		// hairModel and faceModel must be non-null here, because their transforms are dereferenced
		// with no check.
		AttachExportedObj(headTM, faceModel.transform);
	}
	
	/// <summary>
	/// The Replace helpers below add the part's folder prefix and pass the region offsets that
	/// match BuildCharacter.
	/// </summary>
	public void ReplaceFace(GameObject targetChar, string resourceName) {
		ReplaceModel(targetChar, "Face/" + resourceName, "Face");
	}
	
	public void ReplaceHair(GameObject targetChar, string resourceName) {
		ReplaceModel(targetChar, "Hair/" + resourceName, "Hair");
	}
	
	public void ReplaceSkin(GameObject targetChar, string textureFilename) {
		ReplaceTexture(targetChar, "Skin/" + textureFilename, 0, _texSizeMid);
	}
	
	public void ReplaceShirts(GameObject targetChar, string textureFilename) {
		ReplaceTexture(targetChar, "Shirts/" + textureFilename, _texSizeMid, _texSizeMid);
	}
	
	public void ReplacePants(GameObject targetChar, string textureFilename) {
		ReplaceTexture(targetChar, "Pants/" + textureFilename, 0, 0);
	}
	
	public void ReplaceSocks(GameObject targetChar, string textureFilename) {
		ReplaceTexture(targetChar, "Socks/" + textureFilename, _texSizeMid1, _texSizeSmall);
	}
	
	public void ReplaceShoes(GameObject targetChar, string textureFilename) {
		ReplaceTexture(targetChar, "Shoes/" + textureFilename, _texSizeMid, 0);
	}
	
	/// <summary>
	/// Loads a prefab, removes the first head child whose name contains objNameToRemove, then
	/// attaches a fresh instance; any missing head or resource logs a message and changes nothing.
	/// </summary>
	public void ReplaceModel(GameObject targetChar, string resourceName, string objNameToRemove) {
		Transform targetTM = targetChar.transform;
		Transform headTM = targetTM.Find(_headObjPath);
		
		if (headTM == null) {
			Debug.Log("There is no Obj(" + _headObjPath + ")");
			return;
		}
		
		// The resource is checked before anything is removed, so a bad path leaves the old model
		// in place.
		GameObject res = (GameObject)Resources.Load(resourceName);
		if (res == null) {
			Debug.Log("There is no resource (" + resourceName + ")");
			return;
		}
		
		// Find repl_obj
		foreach (Transform childTM in headTM) {
			// This is a substring match, so "Face" also matches a child named "Face3"; only the
			// first match is removed.
			if (childTM.name.Contains(objNameToRemove)) {
				// Unparenting takes the old model out of the head's children right away, before
				// the destroy call.
				childTM.parent = null;
				CommonAction.SafeDestroy(childTM.gameObject);
				break;
			}
		}
		
		// The instance is attached whatever part it is; the variable name does not restrict it to
		// hair.
		GameObject hairModel = (GameObject)Object.Instantiate(res);
		if (hairModel != null) {
			AttachExportedObj(headTM, hairModel.transform);
		}
	}
	
	/// <summary>
	/// Paints one loaded texture into the main texture at the given offset and applies it; a
	/// missing renderer or texture logs a message and returns.
	/// </summary>
	public void ReplaceTexture(GameObject targetChar, string resourceName, int offsetX, int offsetY) {
		Transform targetTM = targetChar.transform;
		Transform texTM = targetTM.Find(_texObjPath);
		
		Renderer texRenderer = texTM.renderer;
		if (texRenderer == null) {
			Debug.Log("There is no Renderer in " + _texObjPath);
			return;
		}
		
		Texture2D mainTex = (Texture2D)texRenderer.material.mainTexture;
		// The texture is loaded after the main texture is read, so a failed load leaves the main
		// texture untouched.
		Texture2D skinTex = TextureUtil.Load(resourceName);
		
		if (skinTex == null) {
			Debug.Log("There is no texture (" + resourceName + ")");
			return;
		}
		
		CopyTexture(mainTex, skinTex, offsetX, offsetY);
		mainTex.Apply(false);
	}
	
	protected Texture2D GetRandomTex(System.Collections.ArrayList arr) {
		// The upper bound passed is the last valid index; for the seven hair paths the range is 0
		// to 6.
		int fileIndex = CommonAction.RandomValue(0, arr.Count - 1);
		string path = (string)arr[fileIndex];

		Texture2D tex = TextureUtil.Load(path);

		return tex;
	}
	
	protected GameObject GetRandomModel(System.Collections.ArrayList arr) {
		int fileIndex = CommonAction.RandomValue(0, arr.Count - 1);
		string path = (string)arr[fileIndex];
		
		// The prefab is instantiated here, so each call creates a new scene object that the caller
		// then attaches.
		GameObject go = (GameObject)Instantiate(Resources.Load(path));

		return go;
	}
	
	/// <summary>
	/// GetModel and GetTex are the fixed-index counterparts of the random getters, with no bounds
	/// check on index.
	/// </summary>
	protected GameObject GetModel(System.Collections.ArrayList arr, int index) {
		string path = (string)arr[index];
		
		GameObject go = (GameObject)Instantiate(Resources.Load(path));

		return go;
	}
	
	protected Texture2D GetTex(System.Collections.ArrayList arr, int index) {
		string path = (string)arr[index];
		Texture2D tex = TextureUtil.Load(path);

		return tex;
	}

	// Attaching 
	protected void AttachExportedObj(Transform targetTM, Transform srcTM) {
		// The local transform is read before reparenting, and the y and z components are swapped
		// when it is written back.
		Vector3 orgPos		= srcTM.localPosition;
		Vector3 orgRot		= srcTM.localRotation.eulerAngles;
		Vector3 oldScale	= srcTM.localScale;
		
	 	srcTM.parent		= targetTM;
		// Position (1,2,3) becomes (1,-3,2) relative to the new parent.
		srcTM.localPosition	= new Vector3(orgPos.x, -orgPos.z, orgPos.y);
		// Euler angles (10,20,30) become (100,30,20): x gains 90 degrees, and y and z trade
		// places.
		srcTM.localRotation = Quaternion.Euler(orgRot.x + 90.0f, orgRot.z, orgRot.y);
		// Scale is written back unchanged after reparenting.
		srcTM.localScale	= oldScale;
	}
	
	/// <summary>
	/// Writes the source pixel by pixel with no blending, so transparent source pixels replace the
	/// destination as well; a null source is skipped.
	/// </summary>
	protected void CopyTexture(Texture2D destTex, Texture2D srcTex, int offsetX, int offsetY) {
		if (srcTex == null) {
			return;
		}
		
		int srcWidth = srcTex.width;
		int srcHeight = srcTex.height;
		
		for (int y = 0; y < srcHeight; ++y) {
			for (int x = 0; x < srcWidth; ++x) {
				Color col = srcTex.GetPixel(x, y);
				// Source pixel (x,y) lands at (x+offsetX, y+offsetY); a 64-pixel source at offset
				// 128 fills columns 128 to 191.
				destTex.SetPixel(x + offsetX, y + offsetY, col);
			}
		}
	}
	
	/// <summary>
	/// Alpha-blends the source over the destination region and writes fully opaque results.
	/// </summary>
	protected void CopyTextureAlpha(Texture2D destTex, Texture2D srcTex, int offsetX, int offsetY) {
		if (srcTex == null) {
			return;
		}
		
		int srcWidth = srcTex.width;
		int srcHeight = srcTex.height;
		
		for (int y = 0; y < srcHeight; ++y) {
			for (int x = 0; x < srcWidth; ++x) {
				Color srcCol = srcTex.GetPixel(x, y);
				Color destCol = destTex.GetPixel(x + offsetX, y + offsetY);
				
				// This is the destination weight; with source alpha 0.25, the result is 25% source
				// color and 75% destination color.
				float srcAlpha = 1.0f - srcCol.a;
				
				srcCol.r = srcCol.r * srcCol.a + destCol.r * srcAlpha;
				srcCol.g = srcCol.g * srcCol.a + destCol.g * srcAlpha;
				srcCol.b = srcCol.b * srcCol.a + destCol.b * srcAlpha;
				srcCol.a = 1;
				
				destTex.SetPixel(x + offsetX, y + offsetY, srcCol);
			}
		}
	}
	
	/// <summary>
	/// Set in Awake; it stays null until some MultipartUtil has woken.
	/// </summary>
	public static MultipartUtil instance;
}
