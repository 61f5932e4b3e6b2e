/*
 * Draws one textured quad centred on this object and slides its texture window to follow a target.
 * Awake loads two textures into the shared material and calls Generate, which builds the mesh and
 * stores its resting UVs. Each FrameUpdate rebuilds the UVs from those stored ones, so FrameUpdate
 * must not run before Awake.
 */
using UnityEngine;
using AssetBundles;

public class SpaceGradient : EasyMonoBehaviour
{
    [SerializeField]
    private float _gradientWidth;
    [SerializeField]
    private float _gradientHeight;

    /// <summary>
    /// Side of the texture space in world units: dividing a world distance by it gives a UV
    /// distance, so the quad's width spans width / 6180 of the texture.
    /// </summary>
    private const float TEXTURE_LENGTH = 6180.0f;
    private const int NUM_ROWS = 2;
    private const int NUM_COLUMNS = 2;
    
    private MeshFilter _meshFilter;
    private MeshRenderer _meshRenderer;
    /// <summary>
    /// Resting UVs from Generate; FrameUpdate only reads them, so each frame's offset starts from
    /// rest and does not pile up.
    /// </summary>
    private Vector2[] _baseUVs;
    private Vector2[] _tempUVs;

    private void Awake()
    {
        _meshFilter = GetComponent<MeshFilter>();
        _meshRenderer = GetComponent<MeshRenderer>();
        _meshRenderer.sharedMaterial.SetTexture("_GradientTex",
            AssetBundleManager.LoadAsset<Texture>("zk2_dragonrealm", "SpaceGradient"));
        _meshRenderer.sharedMaterial.SetTexture("_MainTex",
            AssetBundleManager.LoadAsset<Texture>("zk2_dragonrealm", "SpaceCaustic"));
        Generate();
    }

    private void Generate()
    {
        Mesh mesh = new Mesh();
        _meshFilter.mesh = mesh;

        float halfWidth = _gradientWidth/2;
        float halfHeight = _gradientHeight/2;
        float stepSizeX = _gradientWidth/(NUM_COLUMNS - 1);
        float stepSizeY = _gradientHeight/(NUM_ROWS - 1);

        int numVertices = (NUM_ROWS*NUM_COLUMNS);
        Vector3[] vertices = new Vector3[numVertices];
        Vector3[] normals = new Vector3[vertices.Length];
        Vector2[] uv = new Vector2[vertices.Length];

        // 3090 is half of TEXTURE_LENGTH, which centres the UV window on the texture. With a width
        // of 1000, textureOffsetX = (3090 - 500) / 6180 ≈ 0.419, and the right edge gets 0.419 +
        // 1000 / 6180 ≈ 0.581, centred on 0.5.
        float gradientTextureScaleOffsetX = 3090;
        float gradientTextureScaleOffsetY = 3090;
        float textureOffsetX = (gradientTextureScaleOffsetX-halfWidth)/TEXTURE_LENGTH;
        float textureOffsetY = (gradientTextureScaleOffsetY-halfHeight)/TEXTURE_LENGTH;
        for(int z = 0; z < NUM_ROWS; z++)
        {
            for(int x = 0; x < NUM_COLUMNS; x++)
            {
                int vertexID = (z * NUM_COLUMNS) + x;
                float xPos = (x * stepSizeX) - halfWidth;
                // Row 0 is the top, at yPos = +halfHeight, so the vertices are 0 top-left, 1
                // top-right, 2 bottom-left and 3 bottom-right.
                float yPos = _gradientHeight - (z * stepSizeY) - halfHeight;
                
                vertices[vertexID].Set(xPos, yPos, 0);
                normals[vertexID] = -Vector3.forward;

                float u = x/(NUM_COLUMNS - 1f);
                u *= _gradientWidth/TEXTURE_LENGTH;
                u += textureOffsetX;
                float v = 1f - z/(NUM_ROWS - 1f);
                v *= _gradientHeight/TEXTURE_LENGTH;
                v += textureOffsetY;
                uv[vertexID].Set(u, v);
            }
        }
        mesh.vertices = vertices;
        mesh.normals = normals;
        mesh.uv = uv;
        _baseUVs = uv;

        int numQuads = (NUM_ROWS - 1)*(NUM_COLUMNS - 1);
        int[] tris = new int[numQuads*(3*2)];
        for(int z = 0; z < NUM_ROWS - 1; z++)
        {
            for(int x = 0; x < NUM_COLUMNS - 1; x++)
            {
                int tid = (z*(3*2)) + (x*2*3);
                // The two triangles are 0, 1, 2 and 2, 1, 3, sharing the 1–2 diagonal and winding
                // the same way.
                tris[tid + 0] = x + (z * NUM_COLUMNS);
                tris[tid + 1] = x + (z * NUM_COLUMNS) + 1;
                tris[tid + 2] = x + ((z + 1)*NUM_COLUMNS);

                tris[tid + 3] = x + ((z + 1)*NUM_COLUMNS);
                tris[tid + 4] = x + (z*NUM_COLUMNS) + 1;
                tris[tid + 5] = x + ((z + 1)*NUM_COLUMNS) + 1;
            }
        }
        mesh.triangles = tris;
    }

    public void FrameUpdate(float inElapsedSeconds, int inTicks, Vector2 inTarget)
    {
        x = inTarget.x;
        y = inTarget.y;
        
        //get current texture offset
        float textureOffsetX = x/TEXTURE_LENGTH;
        float textureOffsetY = y/TEXTURE_LENGTH;

        _tempUVs = _meshFilter.mesh.uv;
        for(int z = 0; z < NUM_ROWS; z++)
        {
            for(int x = 0; x < NUM_COLUMNS; x++)
            {
                int vertexID = (z * NUM_COLUMNS) + x;
                // Each UV is its rest value plus target / 6180, so a target x of 618 moves every u
                // by 0.1.
                _tempUVs[vertexID].Set(_baseUVs[vertexID].x+textureOffsetX, _baseUVs[vertexID].y+textureOffsetY);
            }
        }
        _meshFilter.mesh.uv = _tempUVs;
    }
}
