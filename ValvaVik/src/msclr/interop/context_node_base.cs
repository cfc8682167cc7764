namespace msclr.interop
{
    /// <summary>
    /// Base of the nodes that marshal_context keeps for cleanup.
    /// </summary>
    internal abstract class context_node_base
    {
    }
} // namespace msclr.interop
