/*
 * Draws an oil slick as a mesh of quads built from a ring buffer of sections, and uses the same
 * mesh as a collider that makes vehicles skid. AddSkidMark stores a section linked to the earlier
 * one by its running index. LateUpdate rebuilds the mesh from linked pairs whose earlier section
 * is still in the buffer.
 */
using UnityEngine;
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class Oil : MonoBehaviour
{
 	class markSection {
		public Vector3 pos = Vector3.zero;
		public Vector3 normal = Vector3.zero;
		public Vector4 tangent = Vector4.zero;
		public Vector3 posl = Vector3.zero;
		public Vector3 posr = Vector3.zero;
		/// <summary>
		/// Running index of the previous section in the strip, or -1 when this one starts a strip.
		/// </summary>
		public int lastIndex = 0;
		public float intensity = 0.0f;
	}

	int indexShift = 0;

    /// <summary>
    /// Count of sections ever added; it never wraps, and numMarks % maxMarks gives the slot.
    /// </summary>
    int numMarks;

    markSection[] skidmarks = null;
	
	public int maxMarks = 1024;

	public float groundOffset = 0.02f;

	public float minDistance = 0.1f;

    bool updated;

    GameObject player;

    bool firstMesh = true;

    void OnCollisionEnter(Collision col)
    {
        Debug.Log("Oil with " + col.gameObject.name);
        if (Time.time > col.gameObject.GetComponent<GameVehicle>().immuneToOilUntil)
        {
            OilSkid os = col.gameObject.GetComponent<OilSkid>();
            if (os == null)
            {
                // One OilSkid is added per vehicle, initialised once, and reused on later hits.
                os = col.gameObject.AddComponent<OilSkid>();
                os.Init();
            }
            os.Skid();
        }
    }

	void Awake () 
	{
        player = GameObject.FindGameObjectWithTag("Player");

		// Sized from maxMarks once here, so later changes to maxMarks do not resize the buffer.
		skidmarks = new markSection[maxMarks];
		for (int n= 0; n< maxMarks; n++) skidmarks[n] = new markSection();
		
		
		MeshFilter filter = GetComponent<MeshFilter>();
		if (filter.mesh == null) filter.mesh = new Mesh();
		

    }

    public int AddSkidMark(Vector3 pos, Vector3 normal, float intensity, float width, int lastIndex)
    {
        if (intensity > 1) intensity = 1;
        // A negative intensity stores nothing and returns -1, so a caller passing that back starts
        // a new strip.
        if (intensity < 0) return -1;
        markSection curr = skidmarks[numMarks%maxMarks];
        curr.pos = pos + normal * groundOffset;
        curr.normal = normal;
        curr.intensity = intensity;
        curr.lastIndex = lastIndex;
        if (lastIndex != -1)
        {
            markSection end = skidmarks[lastIndex% maxMarks];
         

            Vector3 dir = (curr.pos - end.pos);
            // Example: moving along (0,0,1) on normal (0,1,0) gives tan (-1,0,0); with width 2,
            // posl is one unit toward -x and posr one unit toward +x.
            Vector3 tan = Vector3.Cross(dir,  normal).normalized;
  
            curr.posl = curr.pos + tan * width * 0.5f;
            curr.posr = curr.pos - tan * width*0.5f;
            curr.tangent = new Vector4(tan.x, tan.y, tan.z, 1.0f);

     
            // A strip's first section had no direction, so it takes its tangent and edges from
            // this segment.
            if (end.lastIndex == -1)
            {
                end.tangent = curr.tangent;
                end.posl = curr.pos + tan * width * 0.5f;
                end.posr = curr.pos - tan * width * 0.5f;
            }
        }

        numMarks ++;
 
		updated = true;
		return numMarks -1;
	}
    void LateUpdate()
    {
        if (!updated) return;
        updated = false;

        MeshFilter filter = GetComponent<MeshFilter>();
        Mesh mesh = filter.mesh;
        mesh.Clear();

        int cnt = 0;
        for (int n = 0; n < numMarks && n < maxMarks; n++)
        {
            // Skips strip starts and pairs whose earlier section may be overwritten: with maxMarks
            // 1024 and numMarks 1500, lastIndex must be above 476. Counting first sizes the arrays
            // exactly.
            if (skidmarks[n].lastIndex != -1 && skidmarks[n].lastIndex > numMarks - maxMarks)
            {
                cnt++;
            }
        }

        Vector3[] verts = new Vector3[cnt * 4];
        Vector3[] normals = new Vector3[cnt * 4];
        Vector4[] tangents = new Vector4[cnt * 4];
        Color[] colors = new Color[cnt * 4];
        Vector2[] uvs = new Vector2[cnt * 4];
        int[] tris = new int[cnt * 6];

        cnt = 0;
        for (int n = 0; n < numMarks && n < maxMarks; n++)
        {
            if (skidmarks[n].lastIndex != -1 && skidmarks[n].lastIndex > numMarks - maxMarks)
            {
                markSection curr = skidmarks[n];
                markSection last = skidmarks[curr.lastIndex % maxMarks];
                verts[cnt * 4] = last.posl;
                verts[cnt * 4 + 1] = last.posr;
                verts[cnt * 4 + 2] = curr.posl;
                verts[cnt * 4 + 3] = curr.posr;

                normals[cnt * 4] = last.normal;
                normals[cnt * 4 + 1] = last.normal;
                normals[cnt * 4 + 2] = curr.normal;
                normals[cnt * 4 + 3] = curr.normal;

                tangents[cnt * 4] = last.tangent;
                tangents[cnt * 4 + 1] = last.tangent;
                tangents[cnt * 4 + 2] = curr.tangent;
                tangents[cnt * 4 + 3] = curr.tangent;

                // Alpha fades in over the oldest half: for numMarks 1500, lastIndex 476 gives 0,
                // 732 gives 0.5, and 988 or later gives 1.
                float fade = Mathf.InverseLerp(numMarks-maxMarks, numMarks-maxMarks/2, curr.lastIndex);
                colors[cnt * 4] = new Color(0, 0, 0, last.intensity * fade);
                colors[cnt * 4 + 1] = new Color(0, 0, 0, last.intensity * fade);
                colors[cnt * 4 + 2] = new Color(0, 0, 0, curr.intensity * fade);
                colors[cnt * 4 + 3] = new Color(0, 0, 0, curr.intensity * fade);

                uvs[cnt * 4] = new Vector2(0, 0);
                uvs[cnt * 4 + 1] = new Vector2(1, 0);
                uvs[cnt * 4 + 2] = new Vector2(0, 1);
                uvs[cnt * 4 + 3] = new Vector2(1, 1);

                // Triangles 0,2,1 and 2,3,1 set the quad's winding.
                tris[cnt * 6] = cnt * 4;
                tris[cnt * 6 + 2] = cnt * 4 + 1;
                tris[cnt * 6 + 1] = cnt * 4 + 2;
                tris[cnt * 6 + 3] = cnt * 4 + 2;
                tris[cnt * 6 + 5] = cnt * 4 + 1;
                tris[cnt * 6 + 4] = cnt * 4 + 3;

             

                cnt++;
            }
        }

        // Vertices are assigned before triangles because Unity checks triangle indices against the
        // current vertex count.
        mesh.vertices = verts;
        mesh.normals = normals;
        mesh.tangents = tangents;
        mesh.triangles = tris;
        mesh.colors = colors;
        mesh.uv = uvs;

        mesh.RecalculateBounds();
        if (firstMesh)
        {
            gameObject.AddComponent<MeshCollider>();
            firstMesh = false;
        }
        // Reassigned after every rebuild so the collider follows the new shape.
        GetComponent<MeshCollider>().sharedMesh =mesh;
    }


}
