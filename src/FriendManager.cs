/*
 * Callback signatures for service connection, filter updates and friend data events.
 */
using UnityEngine;
using SimpleJSON;
public delegate void ServiceConnectedCallback();
public delegate void FilterUpdateCallbackDelegate();
public delegate void FriendDataEvent (FriendDataEventArgs e);
