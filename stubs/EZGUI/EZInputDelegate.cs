// Stand-in for the EZ GUI asset's EZInputDelegate: the handler a control calls for each pointer event.
public delegate void EZInputDelegate(ref POINTER_INFO ptr);
