/// <summary>
/// Delegates returning T; the return type comes first, then argument types.
/// </summary>
public delegate T Function<T>();
public delegate T Function<T, U>(U arg1);
public delegate T Function<T, U, W>(U arg1, W arg2);
