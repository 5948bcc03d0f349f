/*
 * Draws a collider's outline as scene-view gizmos in a half-transparent red, in edit mode as well
 * as play mode. OnDrawGizmos finds out whether the attached collider is a BoxCollider2D or a
 * CircleCollider2D and passes it to the matching drawer. Each drawer saves Gizmos.color, draws
 * line segments at the object's z depth, and then puts the color back. The vertex fields are
 * reused on every draw, so no new vectors are built each frame.
 */
using UnityEngine;

[RequireComponent( typeof( Collider2D ) )]
[ExecuteInEditMode]
public class Collider2DGizmoDrawer : MonoBehaviour 
{
    // 四角形の４頂点
    private Vector3 upperLeft;
    private Vector3 lowerLeft;
    private Vector3 upperRight;
    private Vector3 lowerRight;

    // 円の線描画用
    private Vector3 prevPoint;
    private Vector3 nextPoint;

    // 描画カラー
    private readonly Color GizmoColor = new Color( 1.0f, 0.0f, 0.0f, 0.5f );

    void OnDrawGizmos()
    {
        // Box is tried first. Any other Collider2D type matches neither branch and draws nothing.
        BoxCollider2D box = collider2D as BoxCollider2D;
        if( box != null )
        {
            DrawBox( box );
            return;
        }

        CircleCollider2D circle = collider2D as CircleCollider2D;
        if( circle != null )
        {
            DrawCircle( circle );
            return;
        }
    }

    // 四角形のお絵かき
    private void DrawBox( BoxCollider2D box )
    {
        // The shared gizmo color is restored at the end, so other gizmo drawers keep their own
        // color.
        Color tempColor = Gizmos.color;
        Gizmos.color = GizmoColor;

        float z = box.gameObject.transform.position.z;
        float bx = box.gameObject.transform.position.x;
        float by = box.gameObject.transform.position.y;

        // Only the transform position is added. Example: center (0.5,0), size (2,1), position
        // (1,1) gives left 0.5, right 2.5, top 0.5, bottom 1.5.
        float left = box.center.x - box.size.x * 0.5f + bx;
        float right = box.center.x + box.size.x * 0.5f + bx;
        float top = box.center.y - box.size.y * 0.5f + by;
        float bottom = box.center.y + box.size.y * 0.5f + by;

        upperLeft.Set( left, top, z );
        lowerLeft.Set( left, bottom, z );
        upperRight.Set( right, top, z );
        lowerRight.Set( right, bottom, z );

        Gizmos.DrawLine( upperLeft, upperRight );
        Gizmos.DrawLine( upperLeft, lowerLeft );
        Gizmos.DrawLine( upperRight, lowerRight );
        Gizmos.DrawLine( lowerLeft, lowerRight );

        Gizmos.color = tempColor;
    }

    // 円のお絵かき
    private void DrawCircle( CircleCollider2D circle )
    {
        Color tempColor = Gizmos.color;
        Gizmos.color = GizmoColor;

        // The circle is approximated by 12 straight segments.
        float iteration = 12;
        float x = circle.transform.position.x;
        float y = circle.transform.position.y;
        float z = circle.transform.position.z;

        prevPoint.z = z;
        nextPoint.z = z;

        // Angle 0 gives sin 0 and cos 1, so the first point is at the top of the circle, (x,
        // y+radius).
        prevPoint.x = Mathf.Sin( 0.0f ) * circle.radius + x;
        prevPoint.y = Mathf.Cos( 0.0f ) * circle.radius + y;

        for( int i = 1; i <= iteration; i++ )
        {
            // Example: i=3 gives 3/12*360 = 90 degrees, so the point is (x+radius, y). i=12 gives
            // 360 degrees, which returns to the start and closes the outline.
            float angle = (float)i / iteration * 360 * Mathf.Deg2Rad;

            nextPoint.x = Mathf.Sin( angle ) * circle.radius + x;
            nextPoint.y = Mathf.Cos( angle ) * circle.radius + y;

            Gizmos.DrawLine( prevPoint, nextPoint );

            prevPoint.x = nextPoint.x;
            prevPoint.y = nextPoint.y;
        }

        Gizmos.DrawLine( prevPoint, nextPoint );

        Gizmos.color = tempColor;
    }

} // class Collider2DGizmoDrawer
