namespace INMotion2010Project
{
    /// <summary>
    /// Positions in a force/torque output array: force and torque components, then 6 and 7 for
    /// the magnitudes that SimulationForceTorqueOutputClass computes.
    /// </summary>
    public enum ForceTorqueIndex
    {
        Fx = 0,
        Fy = 1,
        Fz = 2,
        Tx = 3,
        Ty = 4,
        Tz = 5,
        F = 6,
        T = 7
    }
}
