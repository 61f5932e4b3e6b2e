using System;
using UnityEngine;

/// <summary>
/// Failure reasons passed to VideoFailedToLoadHandler when an ad request fails.
/// </summary>
public enum AdRequestError {
    UNKNOWN, // Something happened - check the Console output for more details.
    INTERNAL_ERROR, // Something went wrong with our service.
    INVALID_REQUEST, // Shouldn't happen, but something wrong with the Request object.
    NETWORK_ERROR, // Something went wrong with the network connection.
    NO_FILL // Ad request was succuesful, but no ad was returned due to lack of ad inventory.
};
public delegate void VideoFailedToLoadHandler (AdRequestError inError);
