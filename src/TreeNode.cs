/*
 * Marks node positions in the editor with a wire sphere of radius 0.1 times the X world scale,
 * grey normally and yellow when selected.
 */
using UnityEngine;

public class TreeNode : MonoBehaviour
{
    #region ConstValues
    const float GizmoSize = 0.1f;
    #endregion

    public TreeNode()
    {
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.grey;
        Gizmos.DrawWireSphere(transform.position, transform.lossyScale.x * GizmoSize);
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(transform.position, transform.lossyScale.x * GizmoSize);
    }
}
