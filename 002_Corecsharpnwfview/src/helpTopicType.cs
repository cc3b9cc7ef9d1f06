/// <summary>
/// Holds two strings, topicName and topic, which both start out null.
/// </summary>
internal class helpTopicType
{
    public string topicName;

    public string topic;

    public helpTopicType()
    {
    }
}
