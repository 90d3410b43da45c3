using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// This class allows an object, that may start off screen, to get a reference to
/// the outer-most x and y coordinates after it's been on-screen once and to be
/// destroyed once it has gone off-screen again.
/// </summary>
public class AutoDestroyOffScreenScript : MonoBehaviour
{
    /// <summary>
    /// True if the object has gone off-screen after being visible.
    /// </summary>
    private bool dead;

    /// <summary>
    /// Grabs the position of the item once it's been on-screen to create the maxima
    /// of all bounds checks from that point on, until this is called again.
    /// </summary>
    private Vector3 positionOnVisible;

    /// <summary>
    /// The snapshot of the main camera's maximum bounds extents, which
    /// are Vector3(CurrentCameraWidth, CurrentCameraHeight, 1);
    /// </summary>
    private Vector3 bounds;

    /// <summary>
    /// If true, the object has appeared on-screen before.
    /// </summary>
    public bool WasEverVisible { get; private set; }

    /// <summary>
    /// Sets WasEverVisible to false.
    /// </summary>
    private void Awake()
    {
        // Nothing counts as off-screen until OnBecameVisible has run once.
        WasEverVisible = false;
    }

    /// <summary>
    /// A hook for objects that need to handle going off-screen themselves
    /// instead of being destroyed.
    /// </summary>
    /// <returns>True if the object is to be destroyed.</returns>
    protected virtual bool OnDestroyOffScreen()
    {
        return true;
    }

    /// <summary>
    /// Returns true if ANY dimension of the position
    /// is out of bounds of the main camera.
    /// </summary>
    /// <returns>True if beyond any of the bounds in the camera's rectangle (on either axis).</returns>
    /// <remarks><see cref="OnDestroyOffScreen" /> is called afterwards if dead is true.</remarks>
    protected bool CheckOffScreenPosition()
    {
        // The check is a box centred on the world origin, with bounds as its half-size on each
        // axis. Position is compared by absolute value, so both sides use the same limit.
        if (Mathf.Abs(transform.position.x) > bounds.x)
        {
            return true;
        }
        if (Mathf.Abs(transform.position.y) > bounds.y)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Called every frame to lazily determine if the object should be destroyed.
    /// </summary>
    protected virtual void Update()
    {
        // A dead object is handled on the Update after it was marked. If the hook declines
        // destruction, dead is cleared and the object is checked again on later frames.
        if (IsDead())
        {
            if (OnDestroyOffScreen()) Destroy(gameObject);
            else dead = false;
        }
        else
        {
            // All three must hold: the object has been seen once, no camera renders it now, and it
            // is outside the box. renderer.isVisible counts any camera, including the editor's
            // scene view.
            if (!WasEverVisible || renderer.isVisible || !CheckOffScreenPosition()) return;
            dead = true;
        }
    }

    /// <summary>
    /// Public method to find out if the object was determined (via bounds checking) to be dead.
    /// </summary>
    /// <returns>True if the object was determined to be out of bounds.</returns>
    public bool IsDead()
    {
        // dead alone is not enough. Before the first visibility IsDead is always false.
        return WasEverVisible && dead;
    }

    /// <summary>
    /// This method is called BY UNITY when the object has been rendered on-screen.
    /// </summary>
    private void OnBecameVisible()
    {
        WasEverVisible = true;
        dead = false;
        positionOnVisible = transform.position;

        // Bounds are a snapshot taken on becoming visible. Later camera moves are not reflected
        // until the next OnBecameVisible.
        bounds = Camera.main.ViewportToWorldPoint(new Vector3(1, 1, 0));
        bounds.z = 1;
        // The box is widened to cover where the object was first seen, so it is not judged
        // off-screen straight away. For example, corner x 2.8 and object x -3.1 give bounds.x 3.1.
        var tmpX = Mathf.Abs(positionOnVisible.x);
        if (tmpX > bounds.x)
        {
            bounds.x = tmpX;
        }
        var tmpY = Mathf.Abs(positionOnVisible.y);
        if (tmpY > bounds.y)
        {
            bounds.y = tmpY;
        }
    }
}
