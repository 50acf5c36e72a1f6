using UnityEngine;

/// <summary>
/// Steps that the walking characters take each frame.
/// </summary>
public static class MoveUtill
{
    /// <summary>Turns self toward target on the ground plane, by at most turnSpeed degrees a second.</summary>
    public static void RotateToDir(Transform self, Transform target, float turnSpeed)
    {
        Vector3 dir = target.position - self.position;
        dir.y = 0;
        if (dir == Vector3.zero) return;
        self.rotation = Quaternion.RotateTowards(self.rotation, Quaternion.LookRotation(dir), turnSpeed * Time.deltaTime);
    }

    /// <summary>Turns toward target and moves one frame toward it; returns the distance left (0 or less: arrived).</summary>
    public static float MoveFrame(CharacterController cc, Transform target, float moveSpeed, float turnSpeed)
    {
        Transform self = cc.transform;
        Vector3 dir = target.position - self.position;
        dir.y = 0;
        float left = dir.magnitude - moveSpeed * Time.deltaTime;
        if (left <= 0)
        {
            cc.Move(dir);
            return 0;
        }
        RotateToDir(self, target, turnSpeed);
        cc.Move(dir.normalized * moveSpeed * Time.deltaTime);
        return left;
    }
}
