namespace INMotion2010Project
{
    /// <summary>
    /// Items of the plot dialog's measurement combo. For force/torque plots Position stands for
    /// "Force" and Velocity for "Torque".
    /// </summary>
    public enum Column1Index
    {
        Position = 0,
        Velocity = 1,
        Acceleration = 2,
        AngularVelocity = 3,
        AngularAcceleration = 4
    }
}
