/*
 * Message with a fixed name and an optional body and type string, both of which can be changed
 * later; the two shorter constructors pass null for whatever they leave out.
 */
using UnityEngine;
using LuaFramework;

public class Message : IMessage {
    private string m_name;

    private string m_type;

    private object m_body;

    // ctor
    public Message(string name) : this(name, null, null) {

    }

    // ctor
    public Message(string name, object body) : this(name, body, null) {

    }

    // ctor
    public Message(string name, object body, string type) {
        m_name = name;
        m_body = body;
        m_type = type;
    }

    // Name
    public virtual string Name {
        get {
            return m_name;
        }
    }

    // Body
    public virtual object Body {
        get {
            return m_body;
        }
        set {
            m_body = value;
        }
    }

    // Type
    public virtual string Type {
        get {
            return m_type;
        }
        set {
            m_type = value;
        }
    }

    // ToString
    public override string ToString() {
        // Missing parts print as the text null instead of throwing: new Message("GameQuit") gives
        // the name line followed by "Body:null" and "Type:null".
        string msg = "Notification Name: " + Name;
        msg += "\nBody:" + ((this.Body == null) ? "null" : this.Body.ToString());
        msg += "\nType:" + ((this.Type == null) ? "null" : Type);
        return msg;
    }
}
