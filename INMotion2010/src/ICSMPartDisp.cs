namespace INMotion2010
{
    /// <summary>
    /// Dispatch interface of a part: per-frame results.
    /// </summary>
    public interface ICSMPartDisp
    {
        /// <summary>
        /// Pose (16 values, row-major 4x4), v, omega, a, alpha of the part frame in global axes at a
        /// frame (1-based); a fresh array of 28 values.
        /// </summary>
        double[] Pos4by4VelAccData(short _frame);
    }
}
