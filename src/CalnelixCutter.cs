/*
 * Lets the player slice a mesh with a mouse drag, using the camera this component sits on. On
 * press and hold, a visible cutter object is stretched between the press point and the current
 * point. On release, tryToSplitObject casts a ray along the drag to find an entry point on an
 * object in the "Guilty" layer, and a reverse ray on a temporary layer finds the exit point. The
 * object and an instantiated copy are then each clipped against a plane through those points that
 * contains the camera's forward axis. splitObject fills three shared scratch lists, caps the
 * opening with buildFrontierMesh, and swaps in the new mesh and a new MeshCollider.
 */
using UnityEngine;
using System.Collections.Generic;

public class CalnelixCutter : MonoBehaviour
{
	/* Cutter GameObject */
	public GameObject	cutterObject;
	
	/* Size of Cutter along Z*/
	public float		cutterDistanceAlongZ = 10;
	
	/* height of cutter object*/
	private float		halfHeight;
	/* width of cutter object*/
	private float		halfWidth;
	
	/* thickness of cutter object*/
	public float		cutterThickness = 0.1f;
	
	/* positions of the separation between the cut-objects */
	private Vector3		mouseDownPosition;
	/// <summary>
	/// These are the drag endpoints on the plane at cutterDistanceAlongZ in front of the camera,
	/// built by computeNewCutterPosition or set through setMouseUpAndDownPosition; the split
	/// raycasts run between them.
	/// </summary>
	private Vector3		mouseUpPosition;
	
	/* Layers name for layer filter (used by RayCast)*/
	private string 		guiltyLayerStr		= "Guilty";
	private string 		oneObjectLayerStr 	= "objectCutLayer";
	
	/* Layers name for layer filter (used by RayCast)*/
	private int			guiltyLayer;
	/// <summary>
	/// Layer indices are resolved once in Awake. oneObjectLayer is given to the object being cut
	/// for a moment, so that the reverse raycast sees only that object.
	/// </summary>
	private int			oneObjectLayer;
	
	/* Threshold for cut-object detection*/
	private float		threshold = 0.0001f;
	/// <summary>
	/// threshold is the minimum gap (0.0001) between entry and exit hits. AddNewVertice reuses a
	/// vertex that lies within mergingThreshold (0.000001) of a new position.
	/// </summary>
	private float		mergingThreshold = 0.000001f;
	
	private Vector3	mouseClickPosition;
	/// <summary>
	/// These points come from the main camera's ray at distance cutterDistanceAlongZ and only place
	/// the visible cutter object, unlike the projected points used for the split.
	/// </summary>
	private Vector3	mouseMovePosition;
	
	
	private Vector3	intersectedPoint1;
	/// <summary>
	/// These are the entry and exit points of the cut on the object's surface, found by the forward
	/// and reverse raycasts.
	/// </summary>
	private Vector3	intersectedPoint2;
	
	
	private Ray rayOfCut;
	
	private List<Vector3> m_newPoints;
    private List<int> m_newTriangles;
	/// <summary>
	/// These scratch lists are created in Awake and reused by every splitObject call, which clears
	/// them first.
	/// </summary>
	private List<Vector3> m_newPointsOnFrontier;
	
	//===============================================================================
	//		Public functions
	//===============================================================================
	public void setMouseUpAndDownPosition(Vector3 _upPosition, Vector3 _downPosition){
		mouseUpPosition = _upPosition;
		mouseDownPosition = _downPosition;
	}
	
	//===============================================================================
	//		Private functions
	//===============================================================================
	void Awake()
	{
		// For a perspective camera, half the view height at distance d is d·tan(fov/2). For
		// example, fov 60 and d 10 give about 5.77, and with aspect 1.5 the half width is about
		// 8.66.
		if(camera.orthographic){
			halfHeight = camera.orthographicSize;
			halfWidth = camera.aspect * halfHeight;
		}else{
			float tanFov  = Mathf.Tan(0.5f * Mathf.Deg2Rad * camera.fieldOfView);
			halfHeight = cutterDistanceAlongZ * tanFov;
			halfWidth = camera.aspect * halfHeight;
		}
		
		guiltyLayer	= LayerMask.NameToLayer(guiltyLayerStr);
		oneObjectLayer	= LayerMask.NameToLayer(oneObjectLayerStr);
		
		m_newPoints = new List<Vector3>();
        m_newTriangles = new List<int>();
		m_newPointsOnFrontier = new List<Vector3>();
	}
	
	void Update ()
	{
		if(Input.GetMouseButtonDown(0)){
			Vector3 position	= computeNewCutterPosition();
			mouseDownPosition	= position;
			
			Ray ray	= Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
			mouseClickPosition	= ray.GetPoint(cutterDistanceAlongZ);
			
			cutterObject.active	= true;
			drawCutterObject();
		}
		
		// GetMouseButton is also true on the press frame, so the cutter is drawn again with this
		// frame's move point.
		if(Input.GetMouseButton(0)){
			Vector3 position	= computeNewCutterPosition();
			Debug.DrawRay(mouseDownPosition, position - mouseDownPosition);
			
			Ray ray	= Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
			mouseMovePosition	= ray.GetPoint(cutterDistanceAlongZ);
			
			drawCutterObject();
		}
		
		// On release the split is attempted and the cutter is hidden; the cut sound plays only
		// when a split happened.
		if(Input.GetMouseButtonUp(0)){
			Vector3 position	= computeNewCutterPosition();
			mouseUpPosition		= position;
			
			bool resultOfSplit = tryToSplitObject();
			
			cutterObject.active = false;
			
			if(resultOfSplit){
				ZaltevikAudioManager.instance.PlaySound("decoup", ZaltevikAudioManager.SOUND_TYPE.NORMAL);
			}
		}
	}
	
	/// <summary>
	/// Centres the cutter between the two points, turns its local x axis along the drag and sets
	/// its x scale to the drag length. For example, click (0,0,10) and move (4,0,10) give position
	/// (2,0,10) and x scale 4.
	/// </summary>
	public void drawCutterObject()
	{
		cutterObject.transform.position	= 0.5f * (mouseClickPosition + mouseMovePosition);
		cutterObject.transform.right		= mouseClickPosition - mouseMovePosition;
		
		Vector3	newScale	= new Vector3((mouseClickPosition - mouseMovePosition).magnitude, cutterObject.transform.localScale.y, cutterObject.transform.localScale.z);
		cutterObject.transform.localScale = newScale;
	}
	
	Vector3 computeNewCutterPosition()
	{
		// The mouse position is mapped to −1..1 on each axis, so the screen centre is (0,0) and
		// the right edge gives x = 1.
		Vector2 mouseScreenPos	= 2f*  new Vector2 (Input.mousePosition.x / Screen.width - 0.5f, Input.mousePosition.y / Screen.height - 0.5f);
		Transform c				= camera.transform;
    	// The point lies on the plane cutterDistanceAlongZ ahead of the camera and is offset by up
    	// to halfWidth along right and up to halfHeight along up.
    	return c.position + cutterDistanceAlongZ * c.forward + mouseScreenPos.x * halfWidth* c.right 	+ mouseScreenPos.y * halfHeight * c.up;
	}
	/*
	* Try to splitt the gameObject with the mouseDownPosition and mouseUpPosition
	*/
	public bool tryToSplitObject()
	{
		Vector3 direction	= mouseUpPosition - mouseDownPosition;
		
		// The raycast length is the drag length, so only objects lying between the two endpoints
		// can be hit.
		float magnitude		= direction.magnitude;
		direction.Normalize();
		
		/* Create raycast to find the objectCut*/
		Ray ray				= new Ray(mouseDownPosition, direction);
		RaycastHit hit;

		if(Physics.Raycast (ray, out hit, magnitude, 1 << guiltyLayer))
		{
			GameObject	objToBeCut	= hit.collider.gameObject;
			intersectedPoint1	= hit.point;
			
			// An object tagged "splitted" is not cut at all.
			if(objToBeCut.tag.Equals("splitted")){
				return false;
			}
			// Every path after the layer swap puts oldLayer back before returning.
			int	oldLayer		= objToBeCut.layer;
			/* Change temporally the layer, because we need to know the second point of cut */
            objToBeCut.layer	= oneObjectLayer;
			
			/* Find the intersection The raycast need to start byond the gameObject */
			Ray ray2			= new Ray(mouseUpPosition, -direction);
			RaycastHit hitBack;
			/* Now we only detect the maked object */
			if(Physics.Raycast (ray2, out hitBack, magnitude, 1 << oneObjectLayer))
			{
				intersectedPoint2	= hitBack.point;
				GameObject	objToBeCut2	= hitBack.collider.gameObject;
				
				/* We chack that we have hitted the same object for the both raycast */
				if(objToBeCut2 == objToBeCut)
				{
					/* We need to check that they are not the same point to prevent the cut to be along a single point */
					if((intersectedPoint2 - intersectedPoint1).magnitude > threshold)
					{
						Vector3 centerPlanPos	= 0.5f*(intersectedPoint1 + intersectedPoint2);
						// The normal is the cross product of the cut direction and the camera's
						// forward axis, so the cutting plane stands perpendicular to the screen
						// along the drawn line.
						Vector3 planNormal		= Vector3.Cross((intersectedPoint2 - intersectedPoint1).normalized, this.camera.transform.forward);
						planNormal.Normalize();
						
						// The copy is made before either split, so both pieces start from the same
						// full mesh.
						GameObject newObject1	= Instantiate(objToBeCut, objToBeCut.transform.position, objToBeCut.transform.rotation) as GameObject;
						
						Vector3	plan2Center	= centerPlanPos - 0.5f * cutterThickness * planNormal;
						// The two planes sit half a thickness on either side of the centre;
						// thickness 0.1 leaves a 0.1 gap. Each splitObject call keeps the side
						// opposite its normal, so the original and the copy keep opposite halves.
						Vector3	plan1Center	= centerPlanPos + 0.5f * cutterThickness * planNormal;
						
						splitObject(objToBeCut, plan2Center, planNormal);
						splitObject(newObject1, plan1Center, -planNormal);
						
						//we put back the initial layer
						newObject1.layer		= oldLayer;
						objToBeCut.layer	= oldLayer;
						
						// The new piece is placed under the same parent as the original.
						newObject1.transform.parent	= objToBeCut.transform.parent;
						
						return true;
					}
				}
			}
			objToBeCut.layer	= oldLayer;
		}
		return false;
	}
	
	void splitObject(GameObject obj, Vector3 planeCenter, Vector3 planeNormal)
	{
		// The lists are shared between calls, so earlier results are cleared.
		m_newPoints.Clear();
        m_newTriangles.Clear();
		m_newPointsOnFrontier.Clear();
		
		/* put in local space */
		Vector3 planeCenterLocal	= obj.transform.InverseTransformPoint(planeCenter);
		// InverseTransformDirection applies only rotation. Multiplying by the scale on each axis
		// gives the normal in the scaled local space, because normals transform by the inverse
		// transpose. Its length is not 1, but only the signs and ratios of the distances below
		// depend on it.
		Vector3 planeNormalLocal	= obj.transform.InverseTransformDirection(planeNormal);
		
		planeNormalLocal.x	*= obj.transform.lossyScale.x;
		planeNormalLocal.y	*= obj.transform.lossyScale.y;
		planeNormalLocal.z	*= obj.transform.lossyScale.z;
		
		Mesh srcMesh		= obj.GetComponent<MeshFilter>().mesh;
		
		for(int i = 0; i< srcMesh.triangles.Length/3; ++i)
		{
			int	indA	= srcMesh.triangles[3*i+0];
			int	indB	= srcMesh.triangles[3*i+1];
			int	indC	= srcMesh.triangles[3*i+2];
			
			Vector3	localA	= srcMesh.vertices[indA];
			Vector3	localB	= srcMesh.vertices[indB];
			Vector3	localC	= srcMesh.vertices[indC];
			
			
			// Each value is a signed distance to the plane, scaled by the normal's length. The
			// kept side is negative.
			float distA		= Vector3.Dot((localA - planeCenterLocal), planeNormalLocal);
			float distB		= Vector3.Dot((localB - planeCenterLocal), planeNormalLocal);
			float distC		= Vector3.Dot((localC - planeCenterLocal), planeNormalLocal);
			
			// A triangle fully on the positive side is dropped, and one fully on the negative side
			// is kept whole. Mixed triangles are rotated cyclically, which keeps their winding, so
			// that the clip helpers get the lone vertex last (two below) or first (one below). A
			// triangle with any distance exactly 0 matches no branch and adds nothing.
			if(distA > 0 && distB > 0 && distC > 0){}
			else if(distA < 0 && distB < 0 && distC < 0)
			{
				int newIndA	= AddNewVertice(localA);
				int newIndB	= AddNewVertice(localB);
				int newIndC	= AddNewVertice(localC);
				m_newTriangles.Add(newIndA);
				m_newTriangles.Add(newIndB);
				m_newTriangles.Add(newIndC);
			}
			else if(distA < 0 && distB < 0 && distC > 0)
			{
				addClippedQuad(localA, localB, localC, distA, distB, distC);
			}
			else if(distA < 0 && distB > 0 && distC < 0)
			{
				addClippedQuad(localC, localA, localB, distC, distA, distB);
			}
			else if(distA < 0 && distB > 0 && distC > 0)
			{
				addClippedTriangle(localA, localB, localC, distA, distB, distC);
			}
			else if(distA > 0 && distB < 0 && distC < 0)
			{
				addClippedQuad(localB, localC, localA, distB, distC, distA);
			}
			else if(distA > 0 && distB < 0 && distC > 0)
			{
				addClippedTriangle(localB, localC, localA, distB, distC, distA);
			}
			else if(distA > 0 && distB > 0 && distC < 0)
			{
				addClippedTriangle(localC, localA, localB, distC, distA, distB);
			}
		}
		// After clipping, the cut opening is capped; the lists are then copied into arrays.
		buildFrontierMesh(planeNormalLocal);
        Vector3[] newVerticeArray	= new Vector3[m_newPoints.Count];
		for (int i=0; i<m_newPoints.Count; i++)
        {
            newVerticeArray[i] = m_newPoints[i];
        }

        int[] newTriangleArray	= new int[m_newTriangles.Count];
        for (int i=0; i<m_newTriangles.Count; i++)
        {
            newTriangleArray[i] = m_newTriangles[i];
        }
		
		Mesh mesh		= (Mesh)Instantiate(srcMesh);
        mesh.Clear();
		// Vertices are assigned before triangles, so that the triangle indices refer to existing
		// vertices.
		mesh.vertices 	= newVerticeArray;
		mesh.triangles  = newTriangleArray;
        mesh.RecalculateNormals();
        mesh.RecalculateBounds();
		
		obj.GetComponent<MeshFilter>().mesh	= mesh;
		// The replaced instance goes at the end of the frame, so a copy made from it can still be split.
		Destroy(srcMesh);
		if(obj.GetComponent<MeshCollider>()){
			// DestroyImmediate removes the old collider at once, so the GetComponent calls that
			// follow find the newly added one, which is built from the new mesh and set convex.
			DestroyImmediate(obj.GetComponent<MeshCollider>());
		}
		obj.AddComponent<MeshCollider>();
		obj.GetComponent<MeshCollider>().sharedMesh	= obj.GetComponent<MeshFilter>().mesh;
		obj.GetComponent<MeshCollider>().convex = true;
	}
	void addClippedQuad(Vector3 localA, Vector3 localB, Vector3 localC, float distA, float distB, float distC)
	{
		// A and B are below the plane and C above. The crossing on edge A–C is at t =
		// |dA/(dC−dA)|; for example, dA −1 and dC 3 give t 0.25. localBC is found the same way on
		// edge B–C.
		Vector3	localAB	= localA + (Mathf.Abs(distA/(distC-distA))) * (localC - localA);
		Vector3	localBC	= localB + (Mathf.Abs(distB/(distC-distB))) * (localC - localB);
		
		int indexA = AddNewVertice(localA);
		int indexB = AddNewVertice(localB);
		int indexAB= AddNewVertice(localAB);
		int indexBC= AddNewVertice(localBC);
		
		AddNewVerticeOnFrontier(localAB);
		AddNewVerticeOnFrontier(localBC);
		
		// Triangles (A, B, AB) and (B, BC, AB) fill the kept quad, and both crossings are also
		// recorded for the cap.
		m_newTriangles.Add(indexA);
		m_newTriangles.Add(indexB);
		m_newTriangles.Add(indexAB);
		
		m_newTriangles.Add(indexB);
		m_newTriangles.Add(indexBC);
		m_newTriangles.Add(indexAB);
	}
	
	void addClippedTriangle(Vector3 localA, Vector3 localB, Vector3 localC, float distA, float distB, float distC)
	{
		// Here only A is below the plane. The crossings on A–B and A–C bound the single kept
		// triangle.
		Vector3	localAB	= localA + Mathf.Abs(distA/(distB-distA)) * (localB - localA);
		Vector3	localAC	= localA + Mathf.Abs(distA/(distC-distA)) * (localC - localA);
		
		int indexA = AddNewVertice(localA);
		int indexAB= AddNewVertice(localAB);
		int indexAC= AddNewVertice(localAC);
		
		AddNewVerticeOnFrontier(localAB);
		AddNewVerticeOnFrontier(localAC);
		
		m_newTriangles.Add(indexA);
		m_newTriangles.Add(indexAB);
		m_newTriangles.Add(indexAC);
	}
	
	/*
	* Build the mesh around the frontier generated by the cutter
	*/
	void buildFrontierMesh(Vector3 planeNormal)
	{
		/* First we need to get the sum of points */
		if(m_newPointsOnFrontier.Count > 2)
		{
			// The cap needs at least three crossing points, and its centre is their average.
			Vector3 center	= Vector3.zero;
			for(int i = 0; i< m_newPointsOnFrontier.Count; ++i){
				center	+= m_newPointsOnFrontier[i];
			}
			center	= (1.0f/m_newPointsOnFrontier.Count)* center;
			
			Vector3	firstVec		= m_newPointsOnFrontier[0] - center;
			firstVec.Normalize();
			
			Vector3 planeNormalLocal	= planeNormal;
			planeNormalLocal.Normalize();
			
			SortedDictionary<float, Vector3>	dictionary	= new SortedDictionary<float, Vector3>();
			
			for(int i = 0; i< m_newPointsOnFrontier.Count; ++i)	
			{
				Vector3 vec		= m_newPointsOnFrontier[i] - center;
				vec.Normalize();
				
				float cosTheta	= Vector3.Dot(firstVec, vec);
				
				// The sign of the cross product taken along the normal picks the half turn: a
				// positive sign keeps acos in 0..π, and a negative sign maps it to 2π − acos. For
				// example, 90° on the negative side gives 3π/2. A sign of exactly 0 keeps acos.
				float sign		= Vector3.Dot(planeNormalLocal, Vector3.Cross (firstVec, vec));
				
				float angle		= Mathf.Acos(cosTheta);
				
				if(sign > 0 && cosTheta > 0){
					angle	= Mathf.Acos(cosTheta);
				}
				if(sign > 0 && cosTheta < 0){
					angle	= Mathf.Acos(cosTheta);
				}
				if(sign < 0 && cosTheta > 0){
					angle	= 2f * Mathf.PI - Mathf.Acos(cosTheta);
				}
				if(sign < 0 && cosTheta <= 0){
					angle	= 2f * Mathf.PI - Mathf.Acos(cosTheta);
				}
				
				// A point whose angle equals an earlier one is dropped, and the SortedDictionary
				// then yields the points in ascending angle.
				if(!dictionary.ContainsKey(angle)){
					dictionary.Add(angle, m_newPointsOnFrontier[i]);
				}
			}
			
			// We populate the newpoints array with the center point
			m_newPoints.Add(center);
			
			//We build the local triangles
			int indexCenter			= m_newPoints.Count - 1;
			// The centre is appended directly rather than merged, and a fan of triangles (centre,
			// previous, current) is built around it.
			int firstIndVertice		= m_newPoints.Count - 1;
			int firstVerticeToClose	= 0;
			int previousIndex		= 0;
			
			int idNumber			= 0;
			
			foreach(KeyValuePair<float, Vector3> pair in dictionary)
			{
				firstIndVertice	= AddNewVertice(pair.Value);
				
				if(idNumber>0){
					m_newTriangles.Add(indexCenter);
					m_newTriangles.Add(previousIndex);
					m_newTriangles.Add(firstIndVertice);
				}else{
					firstVerticeToClose	= firstIndVertice;
				}
				previousIndex	= firstIndVertice;
				idNumber++;
			}
			// This last triangle joins the final point back to the first one and closes the fan.
			m_newTriangles.Add(indexCenter);
			m_newTriangles.Add(firstIndVertice);
			m_newTriangles.Add(firstVerticeToClose);
		}
	}
	
	/*
	* Add a new vertice if it does not already exist
	*/
	int AddNewVertice(Vector3 position)
	{
		// The search is linear, so each call costs time proportional to the vertices gathered so
		// far.
		for(int i=0; i< m_newPoints.Count; ++i)
		{
			if((position - m_newPoints[i]).magnitude < mergingThreshold){
				return i;
			}
		}
		m_newPoints.Add(position);
		return m_newPoints.Count-1;
	}
	
	/*
	* Add a new vertice on front if it does not already exist
	* This new vertice is used in a second pass to compute the frontier
	*/
	int AddNewVerticeOnFrontier(Vector3 position)
	{
		for(int i=0; i< m_newPointsOnFrontier.Count; ++i)
		{
			// Comparing squared length with mergingThreshold merges points closer than 0.001.
			if((position - m_newPointsOnFrontier[i]).sqrMagnitude < mergingThreshold){
				return i;
			}
		}
		m_newPointsOnFrontier.Add(position);
		return m_newPoints.Count-1;
	}
}
