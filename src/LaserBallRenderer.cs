/*
 * Mirrors a LaserBall's state on its beam visuals once per frame. While the ball is scanning, it
 * shows the origin, moves the tip to the ray hit point, picks the player or wall tip and draws the
 * line. When the ball is not scanning, it hides all of these.
 */
using UnityEngine;


[RequireComponent(typeof(LaserBall))]
public class LaserBallRenderer : MonoBehaviour
{
    [SerializeField] private GameObject originViewObject;
    [SerializeField] private Transform tipRoot;
    [SerializeField] private GameObject hitWallTip;
    [SerializeField] private GameObject hitPlayerTip;
    [SerializeField] private LineRenderer lineRenderer;
    [SerializeField] private Transform lineStart;
    [SerializeField] private Transform lineStop;

    private LaserBall laserBall;


    public void Awake() => laserBall = GetComponent<LaserBall>();


    /// <summary>
    /// Runs the same update once on disable, so the visuals match the ball's state at that moment.
    /// </summary>
    public void OnDisable() => LateUpdate();


    public void LateUpdate()
    {
        if (laserBall.IsScanning)
        {
            tipRoot.gameObject.SetActive(true);
            originViewObject.SetActive(true);
            // The tip follows the ray's hit point, while the line's ends come from lineStart and
            // lineStop in DrawLine.
            tipRoot.transform.position = laserBall.RaycastHit2D.point;

            if (laserBall.IsHittingPlayer)
            {
                hitPlayerTip.SetActive(true);
                hitWallTip.SetActive(false);
            }
            else
            {
                hitPlayerTip.SetActive(false);
                hitWallTip.SetActive(true);
            }
            lineRenderer.enabled = true;
            DrawLine();
            return;
        }

        tipRoot.gameObject.SetActive(false);
        originViewObject.SetActive(false);
        lineRenderer.enabled = false;
    }

    private void DrawLine()
    {
        lineRenderer.SetPosition(0, lineStart.position);
        lineRenderer.SetPosition(1, lineStop.position);
    }
}
