using UnityEngine.UI;

//UI框的碰撞检测器 执行Raycast. 

public class NonDrawingGraphic : Graphic
{
    /// <summary>
    /// Skipping the dirty flags means no mesh or material rebuild. The Graphic still takes
    /// raycasts, giving an invisible click area.
    /// </summary>
    public override void SetMaterialDirty() { return; }
    public override void SetVerticesDirty() { return; }

    /// Probably not necessary since the graphic is never rendered, but does nothing just in case.
    protected override void OnPopulateMesh(VertexHelper vh)
    {
        vh.Clear();
    }
}
