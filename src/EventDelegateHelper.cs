/// <summary>
/// Callback delegate types taking variadic strings, nothing, a PayItem, a PayItem with success
/// flag, or an int.
/// </summary>
public delegate void EventResult(params string[] strs);

public delegate void EventResultNoParam();

public delegate void EventResultWithPayItem(PayItem payItem);

public delegate void EventResultWithPayItemResult(PayItem payItem, bool success);

public delegate void EventReminderTapJoyWindow(int size);
