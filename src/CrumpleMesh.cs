using UnityEngine;

/// <summary>
/// Moves every vertex each frame by Perlin noise over time, always measured from the original
/// vertices so the offsets do not add up.
/// </summary>
public class CrumpleMesh : MonoBehaviour {

	public  bool recalculateNormals;
	public  float scale = 1;
	public  float speed = 1;


	private  Vector3[] baseVertices;
	private  Perlin noise;


	// Use this for initialization
	void Start () {
		noise = new Perlin();
	}
	
	// Update is called once per frame
	void Update () {
		// get a handle on our mesh.
		Mesh mesh = GetComponent<MeshFilter>().mesh;

		// if we don't have a baseVertices yet, then grab a fresh one.  copy is important because .vertices creates a new object, so it is a copy
		if (baseVertices == null) baseVertices = mesh.vertices;

		// create a new array of Vector3s
		Vector3[] vertices = new Vector3[baseVertices.Length];

		// find where in the noise our current time will be.  The offsets are so that we aren't always seeing the same value from the noise generator.  The noise generator is the same for everyone.
		float ny = Time.time * speed + 1.21688f;
		float nx = Time.time * speed + 0.1365143f;
		float nz = Time.time * speed + 2.5564f;

		// go through each vertex
		for (int i=0;i<vertices.Length;i++) {
			// get a copy of the vertex that started out in the kth place;
			Vector3 vertex = baseVertices[i];

			// modify the vertex.  
			vertex.x =vertex.x+(noise.Noise(nx + vertex.x, nx + vertex.y, nx + vertex.z)) * scale;
			// Each axis reads noise with its own offset, so x, y and z wobble apart instead of in
			// step.
			vertex.y =vertex.y+(noise.Noise(ny + vertex.x, ny + vertex.y, ny + vertex.z)) * scale;
			vertex.z =vertex.z+(noise.Noise(nz + vertex.x, nz + vertex.y, nz + vertex.z)) * scale;

			// write it into the vertices array
			vertices[i]= vertex;
		}

		// sets the modified vertices.
		mesh.vertices = vertices;
		
		//recalculate the normals if we want them
		if (recalculateNormals) {
			// Without this, lighting keeps the shape of the undeformed mesh.
			mesh.RecalculateNormals();
		}

		// recalculate the bounds of the mesh. it's just a good idea.
		mesh.RecalculateBounds();
	}
}
