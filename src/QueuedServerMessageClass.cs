using System;
using SimpleJSON;

/// <summary>
/// A message sent to the game server whose answer may come much later; when it comes,
/// ServerResponseForQueuedMessage is raised with the message as sender.
/// </summary>
public class QueuedServerMessageClass
{
	public delegate void ServerResponseEventHandler(object sender, EventArgs e);

	public event ServerResponseEventHandler ServerResponseForQueuedMessage;

	public void ResponseReceived(JSONNode inResponse)
	{
		if (ServerResponseForQueuedMessage != null)
		{
			ServerResponseForQueuedMessage(this, EventArgs.Empty);
		}
	}
}
