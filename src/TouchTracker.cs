using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Allows a GameObject to find and track <see cref="Touch"/> collisions when <see cref="Screen.touches"/>
/// are found. Several events based the steps of touch tracking are exposed for client code to manage.
/// </summary>
/// <remarks>The main way the tracker works is to parse all touches and determine which ones are tracked (still "active")
/// and which ones are new (began by definition). From these one of four events are fired: Start, Valid, Invalid, and End events. Start is fired for
/// any new touches colliding with a visible, active collider. Valid is fired when a tracked touch collides with any visible, enabled collider.
/// Invalid is fired for tracked touches which didn't hit any visible, enabled colliders, or touches which moved outside of that. Finally, End is
/// fired for any touch which ends.
/// Additionally, each tracked touch is assigned a LayerMask at the initial touch (started touch). This mask consists of the
/// BlockingLayers and the ActiveLayers, and is passed along to result in tracking their collision.
/// The mask is also passed along with all events, so client code can alter it as necessary.</remarks>
public class TouchTracker : MonoBehaviour
{
    /// <summary>
    /// Data event which is fired whenever the tracker determines the following:
    /// <list>
    /// <item>- Start: a new touch collides with a visible, enabled collider</item>
    /// <item>- Valid: a tracked touch collides with a visible, enabled collider</item>
    /// <item>- Invalid: a tracked touch doesn't collider with any visible, enabled colliders</item>
    /// <item>- End: a tracked touch ends</item>
    /// </list>
    /// </summary>
    public delegate void TouchChangeHandler(TouchTrackingEventData data, ref LayerMask fingerBlockingMask);
    
    /// <summary>
    /// Aggregate struct of values associated with a touch event.
    /// </summary>
    public struct TouchTrackingEventData
    {
        /// <summary>
        /// The id given to the touch. This value remains constant over the course
        /// of the touch's life.
        /// </summary>
        public int fingerId;
        
        /// <summary>
        /// The position, in screen coordinates, of the touch. This value is updated with each
        /// new focus update and is equal to <see cref="Touch.position"/>.
        /// </summary>
        public Vector2 screenPosition;
        
        /// <summary>
        /// Boolean indicating whether or not this touch has collided with a blocking or active layer.
        /// </summary>
        public bool hasHit;
        
        /// <summary>
        /// Information regarding the collision determined by this touch. Only valid when <see cref="hasHit"/> is true.
        /// </summary>
        public RaycastHit hitInfo;
    }
    
    // The mask for "active" layers, in relation to a touch. A ray from a touch will stop by any object which has
    // a collider with a layer matching that of one of the active layer masks when resolving hits.
    [SerializeField] private LayerMask activeLayers;
    
    // The mask for "blocking" layers, in relation to touches. A ray from a touch will stop by any object which 
    // has a collider with a layer matching that of the blocking masks when resolving hits. 
    [SerializeField] private LayerMask blockingLayers; 
        
    /// <summary>
    /// Whether or not mouse events should be disabled. False means that tracker will
    /// also funnel mouse button state into the touch tracking.
    /// </summary>
    [SerializeField] private bool disableMouse;
    
    // The list of all cameras available at update ticks
    protected Camera[] allCameras;
    
    // The active number of cameras
    protected int activeCameraCount;
    
    // The list of all currently tracked fingers, each represented through their fingerIDs
    protected List<int> trackedFingers = new List<int>();
    
    // The list of all currently tracked fingers' layer masks. Indices correspond to the same indices of trackedFingers
    protected List<LayerMask> fingerBlockingMasks = new List<LayerMask>();
    
    // Used to sort an array into cameras by depth
    private IComparer<Camera> camComparer = new CameraDepthComparer();
    
    // Class to compare two cameras and determine the one with lower depth
    private class CameraDepthComparer : IComparer<Camera>
    {
        /// <summary>
        /// Sorts by descending depth: greater depth compares as smaller, so it comes first.
        /// Example: depths 0, 5, -1 sort to 5, 0, -1.
        /// </summary>
        public int Compare(Camera x, Camera y)
        {
            if (x.depth < y.depth)
            {
                return 1;
            }
            else if (x.depth > y.depth)
            {
                return -1;
            }
            return 0;
        }
    }
    
    /// <summary>
    /// Event fired in reaction to a touch which has just began and has hit a visible, enabled collider
    /// while not striking any blocking colliders.
    /// </summary>
    public event TouchChangeHandler TouchStarted;
    
    /// <summary>
    /// Event fired in reaction to a touch which has ended, regardless of valid or invalid or how / where it ended.
    /// </summary>
    public event TouchChangeHandler TouchEnded;
    
    /// <summary>
    /// Event fired in reaction to a touch which has moved (or remained) on a visible, enabled collider,
    /// without striking anything in its blocking mask.
    /// </summary>
    public event TouchChangeHandler TouchMovedValid;
    
   /// <summary>
    /// Event fired in reaction to a touch hitting an invisible or disabled collider, striking something in its
    /// blocking mask, or hitting nothing at all.
    /// </summary>
    public event TouchChangeHandler TouchMovedInvalid;

    #region Functions
    
    // Resolve all known cameras and sort them
    private void ResolveCameras()
    {
        // Reallocates only when there are more cameras than slots, so slots past activeCameraCount
        // can hold stale entries from earlier frames.
        if (allCameras == null || allCameras.Length < Camera.allCamerasCount)
        {
            allCameras = new Camera[Camera.allCamerasCount];
        }

        // Only the first activeCameraCount slots are filled, which is why the sort below is
        // limited to that range.
        activeCameraCount = Camera.GetAllCameras(allCameras);

        // Sort them highest depth => lowest depth
        Array.Sort(allCameras, 0, activeCameraCount, camComparer);
    }

    // Process all touches from Unity Input to determine when / if they're tracked
    private void ManageTouches()
    {
        // Process every current touch
        for (int i = 0; i < Input.touchCount; ++i)
        {
            Touch touch = Input.GetTouch(i);
            int fingerId = touch.fingerId;
            Vector2 screenPosition = touch.position;
            // Ended and Canceled stop tracking; Moved and Stationary are handled as an ongoing
            // touch.
            bool phaseBegan = touch.phase == TouchPhase.Began;
            bool phaseEnded = touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled;

            ProcessFinger(fingerId, screenPosition, phaseBegan, phaseEnded);
        }
    }

    // Manage mouse like a user touch
    private void ManageMouse()
    {
        int fingerId = 100;
        Vector2 screenPosition = Input.mousePosition;
        bool phaseBegan = Input.GetMouseButtonDown(0);
        bool phaseEnded = Input.GetMouseButtonUp(0);

        ProcessFinger(fingerId, screenPosition, phaseBegan, phaseEnded);
    }

    // Process a typical finger, like a touch
    private void ProcessFinger(
        int fingerId,
        Vector2 screenPosition,
        bool phaseBegan,
        bool phaseEnded)
    {
        // Whether this touch has hit anything
        bool hitSuccess = false;
        
        // This bool represents if the touch is already being tracked
        bool tracked = trackedFingers.Contains(fingerId);
        
        // The index of the tracked fingerId, if any
        int trackedIndex = trackedFingers.IndexOf(fingerId);

        // Obtain the mask to work with, as well as the blocking and active mask combination
        LayerMask fingerMask = tracked ? fingerBlockingMasks[trackedIndex] : blockingLayers;
        // A tracked finger reuses the mask stored when it started, including any handler changes;
        // a new finger starts from blockingLayers. trackedIndex is -1 when untracked and is only
        // read when tracked.
        int combinedMask = (int) fingerMask | (int) activeLayers;
        
        // Prepare the data to fire events with
        RaycastHit hitResult;
        TouchTrackingEventData dataToSend = new TouchTrackingEventData();
        dataToSend.fingerId = fingerId;
        dataToSend.screenPosition = screenPosition;
                    
        // Get the hit object
        // Shoot rays through the touch, in each camera, in the direction which has highest clip to lowest.
        // This loop finds the first valid hit, which we accept and break
        for (int i = 0; !hitSuccess && i < activeCameraCount; ++i)
        {
            // ScreenPointToRay starts on the near plane, so far minus near covers the camera's
            // whole visible depth.
            Ray camRay = allCameras[i].ScreenPointToRay(screenPosition);

            // The distance of one camera's line of clip resolution
            float lineLength = allCameras[i].farClipPlane - allCameras[i].nearClipPlane;
            
            // The cullingMask limits hits to layers this camera renders, which is what "visible"
            // means for the events. The first camera with any hit ends the search, even when that
            // hit is blocking, so lower-depth cameras are not tried.
            if (Physics.Raycast(camRay, out hitResult, lineLength, combinedMask & allCameras[i].cullingMask))
            {
                // Only fingerMask is tested, so a layer that is in both the blocking and active
                // sets counts as blocking.
                int idLayerToLayerMask = (1 << hitResult.collider.gameObject.layer);
                
                // Hit a valid layer to collide with, event is valid
                if ((idLayerToLayerMask & (int) fingerMask) == 0)
                {
                    // Touch is already being tracked => valid move event
                    if (tracked)
                    {
                        dataToSend.hasHit = true;
                        dataToSend.hitInfo = hitResult;

                        // Handlers may change the mask through ref; writing the copy back makes
                        // later frames use their change.
                        LayerMask tempMask = fingerMask;
                        OnTouchMovedValid(dataToSend, ref tempMask);
                        fingerBlockingMasks[trackedIndex] = tempMask;
                    }

                    // Started a new touch => Start event
                    else if (phaseBegan)
                    {
                        dataToSend.hasHit = true;
                        dataToSend.hitInfo = hitResult;

                        // A touch becomes tracked only if it began on a non-blocking hit, and the
                        // mask as left by the Start handlers is stored. A new touch that hits a
                        // blocking layer or nothing gets no event and is not tracked.
                        LayerMask tempMask = fingerMask;
                        OnTouchStarted(dataToSend, ref tempMask);
                        
                        trackedFingers.Add(fingerId);
                        fingerBlockingMasks.Add(tempMask);
                    }
                }
                
                // Hit an invalid layer, invalid move (already tracked so must be a move)
                else if (tracked)
                {
                    // hasHit stays true for this invalid event so handlers can see which collider
                    // blocked the touch.
                    dataToSend.hasHit = true;
                    dataToSend.hitInfo = hitResult;
                    
                    LayerMask tempMask = fingerMask;
                    OnTouchMovedInvalid(dataToSend, ref tempMask);
                    fingerBlockingMasks[trackedIndex] = tempMask;

                }
                
                // Regardless of layer, we have a hit, so exit loop
                hitSuccess = true;
            }
        }

        // Hit no objects, invalid move
        if (!hitSuccess && tracked)
        {
            // No camera hit anything, so hitInfo keeps its default value.
            dataToSend.hasHit = false;
            
            LayerMask tempMask = fingerMask;
            OnTouchMovedInvalid(dataToSend, ref tempMask);
            fingerBlockingMasks[trackedIndex] = tempMask;
        }

        // End any tracked touches which are done
        if (tracked && phaseEnded)
        {
            // The entry is removed before TouchEnded fires, so handlers see the finger as
            // untracked and any mask change they make is discarded. An ending finger has already
            // had its Valid or Invalid event earlier in this same call.
            trackedFingers.RemoveAt(trackedIndex);
            fingerBlockingMasks.RemoveAt(trackedIndex);

            dataToSend.hasHit = false;
            LayerMask tempMask = fingerMask;
            OnTouchEnded(dataToSend, ref tempMask);
        }
    }

    // Basic update hook
    // Work on managing touches at the latest stage possible per frame
    void LateUpdate()
    {
        if (Input.touchCount > 0 || !disableMouse)
        {
            // Cameras are resolved again in every frame that has touches or funnels the mouse, so
            // cameras enabled or reordered since then are included.
            ResolveCameras();
            ManageTouches();
            if (!disableMouse)
            {
                ManageMouse();
            }
        }
    }

    // This function is a pass through for logging
    [System.Diagnostics.Conditional("DEBUG_TOUCHES")]
    static void TouchDebugLog(string toLog, UnityEngine.Object context)
    {
        Debug.Log(toLog, context);
    }

    // This function is a pass through for drawing lines
    [System.Diagnostics.Conditional("DEBUG_TOUCHES")]
    static void TouchDebugLine(Vector3 origin, Vector3 dest, Color col)
    {
        Debug.DrawLine(origin, dest, col);
    }

    #endregion

    #region Events

    /// <summary>
    /// The event is null when nothing is subscribed. All subscribers share one ref mask, so each
    /// sees changes made by those invoked before it.
    /// </summary>
    protected void OnTouchStarted(TouchTrackingEventData data, ref LayerMask fingerLayerMask)
    {
        if (TouchStarted != null)
        {
            TouchStarted.Invoke(data, ref fingerLayerMask);
        }
    }
    
    protected void OnTouchEnded(TouchTrackingEventData data, ref LayerMask fingerLayerMask)
    {
        if (TouchEnded != null)
        {
            TouchEnded.Invoke(data, ref fingerLayerMask);
        }
    }
    
    protected void OnTouchMovedValid(TouchTrackingEventData data, ref LayerMask fingerLayerMask)
    {
        if (TouchMovedValid != null)
        {
            TouchMovedValid.Invoke(data, ref fingerLayerMask);
        }
    }
    
    protected void OnTouchMovedInvalid(TouchTrackingEventData data, ref LayerMask fingerLayerMask)
    {
        if (TouchMovedInvalid != null)
        {
            TouchMovedInvalid.Invoke(data, ref fingerLayerMask);
        }
    }

    #endregion
}
