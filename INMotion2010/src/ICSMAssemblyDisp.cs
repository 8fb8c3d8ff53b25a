namespace INMotion2010
{
    /// <summary>
    /// Dispatch interface of the assembly (ground body): diagnostics.
    /// </summary>
    public interface ICSMAssemblyDisp
    {
        /// <summary>
        /// Writes a text dump of the model to the trace output.
        /// </summary>
        void DebugASM();
    }
}
