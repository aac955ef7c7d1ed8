/*
 * Mesh effect that recolors a UI graphic's vertices. With isMid set, each four-vertex quad is
 * split into four triangles around two added midpoints, which take color while the corners keep
 * their own colors. Otherwise it finds the bounding box of all vertices and lerps each vertex from
 * the first vertex's color to color by its normalized position along mDirection.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ColorExt : BaseMeshEffect
{
    private enum Direction {

        Vertical,

        Horizontal

    }
    [SerializeField]
    public Color color = Color.white;
    [SerializeField]

    private bool isMid = true;

    [SerializeField]

    private Direction mDirection;

    public override void ModifyMesh(VertexHelper vh)

    {

        //如果失效了或者顶点数量为0，直接返回，不进行处理

        if (!IsActive())

        {

            return;

        }

        if (vh.currentVertCount == 0)

        {

            return;

        }

        if (isMid)

        {

            #region 多边形顶点
            List<UIVertex> vetexList = new List<UIVertex>();

            // Reads vertices in groups of four as one quad, so the vertex count must be a multiple
            // of four. Each quad is written out as six vertices: vertex1, vertex2, mid1, vertex3,
            // vertex4, mid2.
            for (int i = 0; i < vh.currentVertCount; i += 4)
            {
                var vertex1 = new UIVertex();
                var vertex2 = new UIVertex();
                var vertex3 = new UIVertex();
                var vertex4 = new UIVertex();
                vh.PopulateUIVertex(ref vertex1, i);
                vh.PopulateUIVertex(ref vertex2, i + 1);
                vh.PopulateUIVertex(ref vertex3, i + 2);
                vh.PopulateUIVertex(ref vertex4, i + 3);
                UIVertex mid1 = new UIVertex();
                // Position and uv are averaged so the texture stays continuous across the split;
                // normal and tangent are copied from vertex1.
                mid1.position = (vertex2.position + vertex3.position) / 2;
                mid1.uv0 = (vertex2.uv0 + vertex3.uv0) / 2;
                mid1.color = color;
                mid1.normal = vertex1.normal;
                mid1.tangent = vertex1.tangent;
                UIVertex mid2 = new UIVertex();
                mid2.position = (vertex1.position + vertex4.position) / 2;
                mid2.uv0 = (vertex1.uv0 + vertex4.uv0) / 2;
                mid2.color = color;
                mid2.normal = vertex1.normal;
                mid2.tangent = vertex1.tangent;
                vetexList.Add(vertex1);
                vetexList.Add(vertex2);
                vetexList.Add(mid1);
                vetexList.Add(vertex3);
                vetexList.Add(vertex4);
                vetexList.Add(mid2);
            }
            #endregion

            #region 多边形索引
            //多边形绘制索引
            List<int> indexList = new List<int>();

            // Offsets 0 to 5 map to vertex1, vertex2, mid1, vertex3, vertex4, mid2. This gives the
            // triangles (v1,v2,mid1), (v1,mid1,mid2), (mid1,v3,v4) and (mid1,v4,mid2), which tile
            // the quad along the mid1 to mid2 line.
            for (int i = 0; i < vetexList.Count; i += 6)
            {
                indexList.Add(i);
                indexList.Add(i + 1);
                indexList.Add(i + 2);
                indexList.Add(i);
                indexList.Add(i + 2);
                indexList.Add(i + 5);
                indexList.Add(i + 2);
                indexList.Add(i + 3);
                indexList.Add(i + 4);
                indexList.Add(i + 2);
                indexList.Add(i + 4);
                indexList.Add(i + 5);
            }
            #endregion
            // Clearing first stops the new vertices from being appended after the original ones.
            vh.Clear();
            vh.AddUIVertexStream(vetexList, indexList);
            return;
        }
        

        //存储顶点的集合列表


        List<UIVertex> vertexList = new List<UIVertex>();


        // The stream is a triangle list with three vertices per triangle, which is why it is
        // written back with AddUIVertexTriangleStream.
        vh.GetUIVertexStream(vertexList);


        if (vertexList == null || vertexList.Count == 0)

        { return; }
        // The gradient starts from the first vertex's color, so any different tint on the other
        // vertices is replaced.
        var startColor = (Color)vertexList[0].color;

        //最左点和最右点的x坐标 & 最低点和最高点的y坐标

        float minX = vertexList[0].position.x;

        float maxX = vertexList[0].position.x;

        float minY = vertexList[0].position.y;

        float maxY = vertexList[0].position.y;
        // Both bounds start at vertex 0, so else-if is enough: a value above the max cannot also
        // be below the min.
        for (int i = 1; i < vertexList.Count; i++)

        {

            float y = vertexList[i].position.y;

            if (y > maxY)

            {
                maxY = y;

            }

            else if (y < minY)

            {

                minY = y;

            }

            float x = vertexList[i].position.x;

            if (x > maxX)

            {

                maxX = x;

            }

            else if (x < minX)

            {

                minX = x;

            }

        }



        for (int i = 0; i < vertexList.Count; i++)


        {

            var uiVertex = vertexList[i];
            
            //根绝设置的渐变方向计算出顶点的颜色

            float uiElementHeight = 0f;

            if (mDirection == Direction.Vertical)

            {
                // Example: y 25 with minY 0 and maxY 100 gives 0.25, a quarter of the way from
                // startColor to color.
                uiElementHeight = (uiVertex.position.y - minY) / (maxY - minY);

            }

            else

            {

                uiElementHeight = (uiVertex.position.x - minX) / (maxX - minX);

            }

            //修改颜色

            uiVertex.color = Color.Lerp(startColor, color, uiElementHeight);

            vertexList[i] = uiVertex;

        }



        vh.Clear();


        vh.AddUIVertexTriangleStream(vertexList);

    }

}
