/*
 * Mirrors this object on x, merges its children's meshes into its own MeshFilter, hides the child
 * renderers and takes their material. It then exports the mesh of an object named BorderMarkers to
 * an OBJ file.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]

[System.Serializable]
public class MeshCombineNew : MonoBehaviour {
	public void Start (){
		var scale = transform.localScale;
		scale.x = -1;
		transform.localScale = scale;
		// Adding the parent's offset before zeroing it keeps each child's world position, e.g. a
		// child at x 6 under a parent at x 5 goes to 11, then back to 6.
		foreach(Transform child in transform){
			child.position += transform.position;
		}
		transform.position = Vector3.zero;
		transform.rotation = Quaternion.identity;
		  
		MeshFilter[] meshFilters = GetComponentsInChildren<MeshFilter>();
		  
		// Avoid empty meshFilter in combiner index array: this object's own filter gets the result.
		var combine = new CombineInstance[meshFilters.Length - 1];
		var j = 0;
		for (int i=0;i<meshFilters.Length;i++){
			if (meshFilters[i].sharedMesh == null || meshFilters[i].transform == transform) continue;
			    
		    combine[j].mesh = meshFilters[i].sharedMesh;
			combine[j++].transform = meshFilters[i].transform.localToWorldMatrix;
			meshFilters[i].renderer.enabled = false;
		}
		// Trims the slots left unused by filters that were skipped for having no mesh.
		System.Array.Resize(ref combine, j);
		 
		(GetComponent(typeof(MeshFilter))as MeshFilter).mesh = new Mesh();
		(GetComponent(typeof(MeshFilter))as MeshFilter).mesh.CombineMeshes(combine);
		renderer.material = meshFilters[1].renderer.sharedMaterial;
		ExportOBJ();
	}
	public void ExportOBJ(){
		var borderMarkers = GameObject.Find("BorderMarkers");
		MeshFilter filter;
		if(borderMarkers !=null){
			filter = borderMarkers.GetComponent(typeof(MeshFilter))as MeshFilter;
			ObjExporter.MeshToFile(filter, "testobj.obj");
		}
		print ("mesh created");
	}
}
