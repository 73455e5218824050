/*
 * Draws line segments as flat quads, rendered directly each frame without GameObjects. Callers get
 * an empty quad from CreatMesh and fill its vertices from SetPosition. Update redraws every stored
 * mesh at this object's position with the current material. Error switches all of them to the
 * error material until CleanLines empties the list and restores the normal one.
 */
using System.Collections.Generic;
using UnityEngine;

public class GraphicsDrawLine : MonoBehaviour {
    [SerializeField]
    private Material rightMat;

    [SerializeField]
    private Material errorMat;

    private void Awake()
    {
        meshList = new List<Mesh>();
        mat = rightMat;
    }

    //新建Mesh
    public Mesh CreatMesh()
    {
        // All four corners start at the origin, so a new mesh draws nothing until its vertices are
        // set.
        Mesh mesh = new Mesh();
        //长方形四个角
        mesh.vertices = new Vector3[] { new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(0, 0, 0) };
        //绘图顺序
        mesh.triangles = new int[] { 0, 1, 2, 0, 2, 3 };
        //贴图坐标
        mesh.uv = new Vector2[] { new Vector2(0, 1), new Vector2(0, 0), new Vector2(0, 0), new Vector2(0, 1) };
        meshList.Add(mesh);
        return mesh;
    }

    //根据两点坐标设置顶点
    public Vector3[] SetPosition(Vector2 before, Vector2 after)
    {
        //向量集
        Vector3[] positions = new Vector3[4];

        // Offsets each endpoint by count along the segment's perpendicular, giving a quad 2*count
        // wide: before (0,0), after (10,0) and count 20 give (0,20), (0,-20), (10,-20), (10,20);
        // identical points collapse all corners.
        positions[0] = before + new Vector2((before - after).normalized.y, -(before - after).normalized.x) * count;
        positions[1] = before + new Vector2(-(before - after).normalized.y, (before - after).normalized.x) * count;
        positions[2] = after + new Vector2(-(before - after).normalized.y, (before - after).normalized.x) * count;
        positions[3] = after + new Vector2((before - after).normalized.y, -(before - after).normalized.x) * count;

        // TransformVector applies rotation and scale but not position; Update adds
        // transform.position when drawing.
        positions[0] = transform.TransformVector(positions[0]);
        positions[1] = transform.TransformVector(positions[1]);
        positions[2] = transform.TransformVector(positions[2]);
        positions[3] = transform.TransformVector(positions[3]);

        //返回顶点
        return positions;
    }

    //颜色更换
    public void Error()
    {
        mat = errorMat;
    }

    //初始化
    public void CleanLines()
    {
        meshList.Clear();
        mat = rightMat;
    }

    //渲染图形
    private void Update()
    {
        foreach (var item in meshList)
        {
            Graphics.DrawMesh(item, transform.position, Quaternion.identity, mat, layer);
        }
    }

    [SerializeField]
    private int layer = 11;

    [SerializeField]
    private float count = 20.0f;

    private Material mat;
    private List<Mesh> meshList;

    public List<Mesh> MeshList { get { return meshList; } }
}
