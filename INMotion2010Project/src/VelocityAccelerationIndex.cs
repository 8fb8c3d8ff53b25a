namespace INMotion2010Project
{
    /// <summary>
    /// Positions in a marker's 28-value solver array after the pose: velocity, angular velocity,
    /// acceleration and angular acceleration.
    /// </summary>
    public enum VelocityAccelerationIndex
    {
        XVelocity = 16,
        YVelocity = 17,
        ZVelocity = 18,
        XAngVelocity = 19,
        YAngVelocity = 20,
        ZAngVelocity = 21,
        XAcceleration = 22,
        YAcceleration = 23,
        ZAcceleration = 24,
        XAngAcceleration = 25,
        YAngAcceleration = 26,
        ZAngAcceleration = 27
    }
}
