/*
 * Fills the main screen from Globle. Start first calls LoadALLGameObject to place the equipped
 * plane's 3D model, then sets the rank, name, weapon, plane and streak widgets. Finally it lays
 * out a centred row of filled and empty star sprites.
 */
using UnityEngine;

public class MainView : MonoBehaviour {
	public GameObject modeLayerObj;
	public UIButton infoAlert;
	public UISprite _gun;
	public UISprite _plane;
	public UILabel planeName;
	public UISprite rank;
	public UILabel name;
	public UILabel streak;
	
	public UnityEngine.GameObject shadow;
	private UIAtlas _atlas;

	// Use this for initialization
	void Awake () {
	}
	
	void Start () {
		string path = "file://"+Application.dataPath + "/StreamingAssets/";
		LoadALLGameObject (path);
		_atlas = Resources.Load("Atlas/UI_A",typeof(UIAtlas)) as UIAtlas;
		// Pads the level to three digits, so lv 7 gives "Rank_007".
		rank.spriteName = string.Format ("Rank_{0:000}",Globle.lv);
		name.text = Globle.name;
		_gun.spriteName = "Weapon"+Globle.usedGun;
		_plane.spriteName = "Plane"+Globle.usedPlane;
		streak.text = Globle.currentStreak.ToString();
		
		Vector3[] positions = {new Vector3(-610,202,0),new Vector3(-590,230,0),new Vector3(-555,240,0),
			new Vector3(-520,230,0),new Vector3(-500,202,0)};
		Vector3[] positions2 = {new Vector3(-610,206,0),new Vector3(-575,235,0),
			new Vector3(-535,235,0),new Vector3(-500,206,0)};
		// The star count comes from the update table for level lv+1. Stars with an index below
		// Globle.star use "Star", and the rest use "Star02".
		int tempStar = update.Instance().getInt(Globle.lv+1,"updateStar");
		// ifOdd is the count divided by two and rounded up. For an odd count the stars start at
		// slot 3-ifOdd of the five-slot arc: 3 stars give ifOdd 2 and slots 1 to 3, 5 stars give
		// slots 0 to 4, and 1 star gives slot 2.
		int ifOdd = (tempStar / 2) + (tempStar % 2);
		for (int i=0;i<tempStar;i++){
			if (Globle.star > i){
				UISprite tempSprite = NGUITools.AddSprite(gameObject,_atlas,"Star");
				tempSprite.name = ("star"+i);
				tempSprite.MakePixelPerfect();
				if (tempStar % 2 == 1){
					tempSprite.transform.localPosition = positions[i + 3 - ifOdd];
				}else{
					// Even counts start at slot 0 of the four-slot arc, so 4 stars fill it.
					tempSprite.transform.localPosition = positions2[i];
				}
				tempSprite.SetDimensions(60,47);
			}else{
				UISprite tempSprite = NGUITools.AddSprite(gameObject,_atlas,"Star02");
				tempSprite.name = ("star"+i);
				tempSprite.MakePixelPerfect();
				if (tempStar % 2 == 1){
					tempSprite.transform.localPosition = positions[i + 3 - ifOdd];
				}else{
					tempSprite.transform.localPosition = positions2[i];
				}
				tempSprite.SetDimensions(60,47);
			}
		}
	}
		
	private void LoadALLGameObject(string path){
		
		string model = string.Empty;
		
		string texture = string.Empty;
		
		// The loop does not break, so the last matching plane wins; with no match, model and
		// texture stay empty.
		for(int i=0;i<Globle.allPlanes.Count;i++){
			if(Globle.usedPlane == ((PlaneData)Globle.allPlanes[i])._id){
				model = ((PlaneData)Globle.allPlanes[i])._modelId;
				texture = ((PlaneData)Globle.allPlanes[i])._material;
				planeName.text = ((PlaneData)Globle.allPlanes[i])._name;
			}
		}
		
		Material tempM = Resources.Load("Models/plane/Materials/02 - Default", typeof(Material)) as Material;
		Texture tempTex = Resources.Load("Models/plane/planemap/"+texture, typeof(Texture)) as Texture;
		// Resources.Load returns the shared material asset, so setting its texture affects every
		// user of that material.
		tempM.mainTexture = tempTex;
		
		GameObject prefab = Resources.Load(string.Format ("Models/plane/planeeffects/{0}",model), typeof(GameObject)) as GameObject;
		GameObject child =  Instantiate (prefab) as GameObject;		
		child.transform.parent = modeLayerObj.transform ;
		child.transform.localPosition = new Vector3(0,0,0.25F);
		child.transform.localRotation = new Quaternion(-180, 0, 0,0);
		child.transform.localScale = new Vector3(0.4F, 0.4F, 0.4F);
		// The scene snapshot is taken after instantiation, so it includes the new model's objects.
		GameObject[] gos = (GameObject [])GameObject.FindObjectsOfType(typeof(GameObject));
	
		// Only the child named after the model keeps showing and gets the material; every other
		// child is deactivated.
		foreach (Transform child1 in child.transform) {
				if(child1.name == model){
						child1.gameObject.renderer.material = tempM;
				}else{
					child1.gameObject.SetActive(false);
				}
		}
		
		for(int i=0;i<gos.Length;i++){
			if(gos[i].name == "Line001" || gos[i].name == "Line002" || gos[i].name == "Line003"){
				gos[i].SetActive(true);	
				// The material goes only to direct children of the Line objects.
				foreach( Transform tran in gos[i].transform) {
						tran.gameObject.renderer.material = tempM;
				}
				continue;
			}
			if(gos[i].name == "ImpactObj"){
				gos[i].gameObject.SetActive(false);	
			}
		}
		
		// The shadow texture is looked up by the model name.
		shadow.renderer.material.mainTexture = Resources.Load("Models/ShadowMap/" + model, typeof(Texture)) as Texture;
	}
}
