/*
 * Paints every vertex of the attached mesh one color, in play and edit mode. Start copies the
 * shared mesh's color array, and Update refills that copy when the color field changes and writes
 * it back to the mesh.
 */
using UnityEngine;

[RequireComponent(typeof(MeshFilter))]
[ExecuteInEditMode]
public class VertexColorController : MonoBehaviour
{
    [SerializeField]
    //設定するカラー値。UnityEditor上で編集可能です
    private Color vertexColor = Color.white;

    private Color prevColor = Color.white;

    //カラー情報を編集するメッシュ情報
    private Mesh polyMesh;
    //カラー情報を編集する対象となる頂点情報
    private Color[] meshColors;

    [ContextMenu("SaveNewMesh")]
    public void Save()
    {
    }
    
    // Use this for initialization
    void Start () 
    {
        // sharedMesh is edited directly, so every renderer using this mesh takes on the color.
        polyMesh = gameObject.GetComponent<MeshFilter>().sharedMesh;
        meshColors = polyMesh.colors;
    }
    // Update is called once per frame
    void Update () 
    {
        if(polyMesh == null)
        {
            return;
        }
        
        if(vertexColor != prevColor)
        {
            for(int i = 0; i < meshColors.Length; i++)
            {
                //編集用の頂点カラー情報全てにVertexColorの値を代入する
                meshColors[i] = vertexColor;
            }
        }
        //カラー情報を更新する
        polyMesh.colors = meshColors;
        prevColor = vertexColor;
    }
}
