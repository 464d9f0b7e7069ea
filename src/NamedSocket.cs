/*
 * Pairs a named Transform with three per-axis rotation switches. Position and Rotation read the
 * transform's world values live, and CanRotate is true when any axis is allowed.
 */
using UnityEngine;

[System.Serializable]
public class NamedSocket {
    /// <summary>
    /// Name of this socket, for assets locating purposes
    /// </summary>
    public string name;
    public Transform socket;
    public bool allowRotationX, allowRotationY, allowRotationZ;

    public Vector3 Position {
        get {
            return socket.position;
        }
    }

    public Quaternion Rotation {
        get {
            return socket.rotation;
        }
    }

    public bool CanRotate {
        get {
            return allowRotationX || allowRotationY || allowRotationZ;
        }
    }

    public void SetProperties(bool allowX, bool allowY, bool allowZ) {
        allowRotationX = allowX;
        allowRotationY = allowY;
        allowRotationZ = allowZ;
    }
}
