/// <summary>
/// Defines if ownership of a PhotonView can be taken away from the current owner by someone else.
/// </summary>
/// <remarks>
/// For example: Robert created a PhotonView. He can allow and decline requests for ownership transfer and he is the one who can
/// permanently transfer ownership (until the next request). This is also the default setting (OwnershipOption.Fixed).
///
/// If OwnershipOption.Takeover is used, Robert can't decline ownership transfer. Anyone's request will success immediately.
///
/// For this to work, all clients have to use the same setting when instantiating the object. The type is not stored for PhotonViews.
/// Example: If Robert uses OwnershipOption.Takeover and Anna instantiates the object with OwnershipOption.Fixed, Anna will
/// cause errors locally by denying ownership of all incoming requests.
/// </remarks>
public enum OwnershipOption
{
	/// <summary>Ownership is fixed. Instantiating player is the initial owner but can't be changed afterwards.</summary>
	Fixed,

	/// <summary>Ownership can be taken away from the current owner who can't object.</summary>
	Takeover,

	/// <summary>Transfer of ownership is a request and has to be approved by the current owner.</summary>
	Request
}
