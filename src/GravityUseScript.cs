using UnityEngine;

/// <summary>
/// Holds a board in place until it is tapped, then either lets it fall or hands it to the cutter.
/// </summary>
public class GravityUseScript : MonoBehaviour {

	public Texture mTextureFallBoard;
	public Texture mTextureBoard;
	
	public bool ToUseGravity = true;
	// Use this for initialization
	void Start () {
		// The layer is reset to 0 at start, so a board only reaches layer 8 or 10 after its tap.
		gameObject.layer = 0; 
		if( ToUseGravity )
			this.renderer.material.mainTexture = mTextureFallBoard;
	}
	
	// Update is called once per frame
	void Update () {
		if( Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
			// The tap reaches only this board if it is the first hit within 100 units of the
			// camera.
			if (!Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 100))
				return;
			if(hit.transform.gameObject!=this.gameObject)
				return;
			
			UseGravity(ToUseGravity);		//put back gravity and put back kinematic then change texture
			this.renderer.material.mainTexture = mTextureBoard; 
			
			// The box collider is swapped for the mesh collider when the board starts to fall.
			if(ToUseGravity && this.GetComponent<MeshCollider>()){
				if(this.GetComponent<BoxCollider>()){
					Destroy(this.GetComponent<BoxCollider>());
				}
				this.GetComponent<MeshCollider>().enabled = true;
			}
			
			if(this.gameObject.name.Contains("CutableBox")){
				// Cuttable boxes move to layer 8 and lose this script, so later taps no longer
				// affect them.
				this.gameObject.layer = 8;
				this.renderer.sharedMaterial.shader = Shader.Find("Diffuse");
				this.renderer.material.color		= new Color (0.61f, 0.48f, 0.27f, 1);
				Destroy(this.gameObject.GetComponent<GravityUseScript>());
			}else{
				// Layer 10 is the layer TeleporterScript reacts to.
				this.gameObject.layer = 10;
			}
		}
	}
	
	//This method does a trick put the gravity and remove the trip of isKinematic...
	void UseGravity(bool gravity)		//put back gravity and put back kinematic
	{
		rigidbody.useGravity = gravity;
		rigidbody.isKinematic = !gravity;
		
		// Stops the platform movement so it does not fight the physics.
		if(this.GetComponent<TranslationBehavior>())
			this.GetComponent<TranslationBehavior>().enabled = false;
	}
}
