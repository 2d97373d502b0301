/// <summary>
/// 消息
/// </summary>
public class Message : IMessage
{
    /// <summary>
    /// 通知的名字
    /// </summary>
    private string m_name;

    /// <summary>
    /// 类型
    /// </summary>
    private string m_type;

    /// <summary>
    /// 数据内容
    /// </summary>
    private object m_body;

    /// <summary>
    /// Name only; body and type start as null, which ToString prints as the word null.
    /// </summary>
    public Message(string name) : this(name, null, null)
    {
    }

    public Message(string name, object body) : this(name, body, null)
    {
    }

    /// <summary>
    /// Name is fixed after construction, while Body and Type stay settable through their
    /// properties.
    /// </summary>
    public Message(string name, object body, string type)
    {
        m_name = name;
        m_body = body;
        m_type = type;
    }

    /// <summary>
    /// 转换为字符串类型
    /// </summary>
    /// <returns>返回当前通知的字符串形式</returns>
    public override string ToString()
    {
        // Reads through the virtual properties, so a subclass that overrides Name, Body or Type
        // changes this text as well.
        string msg = "Notification Name: " + this.Name;
        msg += "\nBody:" + ((this.Body == null) ? "null" : this.Body.ToString());
        msg += "\nType:" + ((this.Type == null) ? "null" : this.Type);
        return msg;
    }

    public virtual string Name
    {
        get { return m_name; }
    }

    public virtual object Body
    {
        get { return m_body; }
        set { this.m_body = value; }
    }

    public virtual string Type
    {
        get { return m_type; }
        set { this.m_type = value; }
    }
}
