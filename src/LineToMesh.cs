/*
 * Builds a mesh of textured quads that spells toConvert, adding one character for each ShowOneMore
 * call; pressing Space triggers that call. Each character adds four vertices and two triangles,
 * placed left to right. Its UVs select one cell of a sprite sheet, chosen from the character's
 * index. ResetMesh empties the mesh and restarts from the first character. Awake must have run
 * first, so that the MeshFilter holds its own mesh.
 */
using UnityEngine;

public class LineToMesh : MonoBehaviour {

	public string toConvert;
	/// <summary>
	/// Counts the characters already added, and indexes the next quad's vertices (showing*4) and
	/// triangle entries (showing*6).
	/// </summary>
	int showing;

	public float letterSize;

	public Vector2 spriteSize;
	public Vector2 textureSize;
	public int spritePerRow;
	public int numberOfSprites;

	MeshFilter myMeshFilter;
	public float spacingBetweenLetters = 0.0f;
	public bool isComplete;

	// Use this for initialization
	void Awake() {
		myMeshFilter = GetComponent<MeshFilter>();
		// A new mesh with empty arrays lets AddLetter grow its arrays from length zero.
		myMeshFilter.sharedMesh = new Mesh();
	}

	public void ResetMesh() {
		myMeshFilter.sharedMesh.triangles = new int[0];
		myMeshFilter.sharedMesh.vertices = new Vector3[0];
		myMeshFilter.sharedMesh.normals = new Vector3[0];
		myMeshFilter.sharedMesh.uv = new Vector2[0];
		if(toConvert.Length == 0) isComplete = true;
		else { isComplete = false; showing = 0; }
	}

	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Space)) ShowOneMore();
	}

	public void ShowOneMore() {
		if(showing < toConvert.Length) {
			AddLetter(toConvert[showing]);
			// AddLetter advances showing, so this test is true right after the last character is
			// added, for example after the third character of "abc".
			if(showing == toConvert.Length) isComplete = true;
		}
	}

	void AddLetter(char c) {
		//Prendo i valori iniziali
		Vector3[] vertices = myMeshFilter.sharedMesh.vertices;
		Vector3[] normals = myMeshFilter.sharedMesh.normals;
		int[] triangles = myMeshFilter.sharedMesh.triangles;
		Vector2[] uvs = myMeshFilter.sharedMesh.uv;
		
		//Creo quelli nuovi
		Vector3[] newVertices = new Vector3[vertices.Length+4];
		Vector3[] newNormals = new Vector3[normals.Length+4];
		int[] newTriangles = new int[triangles.Length+6];
		Vector2[] newUvs = new Vector2[uvs.Length+4];
		//Copio quelli vecchi
		for(int i=0;i<vertices.Length;i++) { newVertices[i] = vertices[i]; newNormals[i] = normals[i]; newUvs[i] = uvs[i]; }
		for(int i=0;i<triangles.Length;i++) newTriangles[i] = triangles[i];
		
		// Quad corners relative to the letter's left edge, centred vertically, in the order
		// bottom-left, bottom-right, top-left, top-right. With letterSize 1, x spans 0..1 and y
		// spans -0.5..0.5.
		Vector3[] initialVertices = new Vector3[]{ new Vector3(0.0f, -letterSize/2.0f, 0.0f), new Vector3(letterSize, -letterSize/2.0f, 0.0f), new Vector3(0.0f, +letterSize/2.0f, 0.0f), new Vector3(letterSize, +letterSize/2.0f, 0.0f) };
		Vector2[] newUvSquare = Represent (LetterToElement (c));
		for(int i=0;i<4;i++) {
			// Each letter is shifted right by letterSize plus spacing. With letterSize 1 and
			// spacing 0.2, the third letter (showing 2) starts at x 2.4.
			newVertices[showing*4 + i] = initialVertices[i] + Vector3.right * (letterSize+spacingBetweenLetters)*showing;
			newNormals[showing*4 + i] = Vector3.up;
			newUvs[showing*4 + i] = newUvSquare[i];
		}
		
		//Attacco i triangoli vecchi ai vertici vecchi, i nuovi ai nuovi
		newTriangles[showing*6 + 0] = showing*4 + 0;
		newTriangles[showing*6 + 1] = showing*4 + 3;
		newTriangles[showing*6 + 2] = showing*4 + 1;
		newTriangles[showing*6 + 3] = showing*4 + 0;
		newTriangles[showing*6 + 4] = showing*4 + 2;
		newTriangles[showing*6 + 5] = showing*4 + 3;
		
		// Vertices are assigned before triangles, so that the new indices point at vertices that
		// already exist.
		myMeshFilter.sharedMesh.vertices = newVertices;
		myMeshFilter.sharedMesh.normals = newNormals;
		myMeshFilter.sharedMesh.triangles = newTriangles;
		myMeshFilter.sharedMesh.uv = newUvs;
		
		showing += 1;
	}

	Vector2[] Represent(int index) {
		Vector2[] position = new Vector2[4];
		
		// Size of one sprite cell in UV units. For example, 64-pixel sprites on a 512-pixel
		// texture give steps of 0.125.
		float uInterval = spriteSize.x/textureSize.x;
		float vInterval = spriteSize.y/textureSize.y;
		
		// Cells are counted row by row from the top, so v is measured down from 1. With 8 sprites
		// per row, index 10 is row 1, column 2, spanning u 0.25..0.375 and v 0.75..0.875.
		int i = index / spritePerRow;
		int j = index % spritePerRow;
		
		position[0] = new Vector2(j * uInterval, 1.0f - (i + 1)*vInterval);
		position[1] = new Vector2((j + 1) * uInterval, 1.0f - (i + 1)*vInterval);
		position[2] = new Vector2(j * uInterval, 1.0f - i*vInterval);
		position[3] = new Vector2((j + 1) * uInterval, 1.0f - i*vInterval);

		return position;
	}

	int LetterToElement(char c) {
		// Upper case maps to 0-25 and lower case to 26-51, then , . ? ! map to 52-55. A space or
		// any other character maps to numberOfSprites+1.
		if(c == ' ') return numberOfSprites+1;
		if(c>='A' && c<='Z') return c-'A';
		if(c>='a' && c<='z') return c-'a'+26;
		if(c==',') return 52;
		if(c=='.') return 53;
		if(c=='?') return 54;
		if(c=='!') return 55;
		return numberOfSprites+1;
	}
}
