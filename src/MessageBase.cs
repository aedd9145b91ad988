/// <summary>
/// A message handed to an enemy's current state.
/// </summary>
public class MessageBase
{
    public MESSAGE_TYPE msg_Type;
}
