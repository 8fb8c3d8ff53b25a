namespace INMotion2010Project
{
    /// <summary>
    /// Positions in a marker's 28-value solver array: the translation cells of the row-major pose,
    /// and 28 to 32 for the magnitudes that SimulationMarkerClass computes.
    /// </summary>
    public enum FourByFourIndex
    {
        X = 3,
        Y = 7,
        Z = 11,
        Magnitude = 28,
        VelocityMagnitude = 29,
        AccelerationMagnitude = 30,
        AngularVelocityMagnitude = 31,
        AngularAccelerationMagnitude = 32
    }
}
