
/// <summary>
/// A callback registered with EC.AddCallBack; EC.call passes its param and returns the result.
/// </summary>
public delegate object ECCallBack(object param);
