/*
 * Records one profit transfer between two users: an id, the sender and receiver user ids, a status
 * value and an amount, each in its own wrapper field behind a virtual property.
 */
using UnityEngine;

[DiagramInfo("MarketMadness")]
public class FriendProfitViewModel : ViewModel
{
	public readonly P<string> _IdProperty = new P<string>();
	public readonly P<string> _FromFbUserIdProperty = new P<string>();
	public readonly P<string> _ToFbUserIdProperty = new P<string>();
	public readonly P<FriendProfitStatus> _FriendProfitStatusProperty = new P<FriendProfitStatus>();
	public readonly P<string> _AmountProperty = new P<string>();

	public FriendProfitViewModel()
	{
	}
	
	public virtual string Id { get { return _IdProperty.Value; } set { _IdProperty.Value = value; } }
	public virtual string FromFbUserId { get { return _FromFbUserIdProperty.Value; } set { _FromFbUserIdProperty.Value = value; } }
	public virtual string ToFbUserId { get { return _ToFbUserIdProperty.Value; } set { _ToFbUserIdProperty.Value = value; } }
	public virtual FriendProfitStatus FriendProfitStatus { get { return _FriendProfitStatusProperty.Value; } set { _FriendProfitStatusProperty.Value = value; } }
	/// <summary>
	/// Amount is kept as a string, so any arithmetic needs parsing first, and as text "10" sorts
	/// before "9".
	/// </summary>
	public virtual string Amount { get { return _AmountProperty.Value; } set { _AmountProperty.Value = value; } }
}
