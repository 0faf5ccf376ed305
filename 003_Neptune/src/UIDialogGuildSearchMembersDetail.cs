/// <summary>
/// Lets the player send a team solicitation for one user. The lifecycle and back-button overrides
/// do nothing beyond calling the base dialog. The invite handler takes the target user id from the
/// shared guild work data, and its success and error callbacks each write a log line.
/// </summary>
public class UIDialogGuildSearchMembersDetail : UIDialog
{
	protected override void OnEnable()
	{
		base.OnEnable();
	}

	protected override void OnDisable()
	{
		base.OnDisable();
	}

	protected override void OnShown()
	{
		base.OnShown();
	}

	protected override void OnHidden()
	{
		base.OnHidden();
	}

	public override void OnClick_BackButton()
	{
		base.OnClick_BackButton();
	}

	protected void OnClick_InviteButton()
	{
		APIRequestTeamSolicitationRegister aPIRequestTeamSolicitationRegister = new APIRequestTeamSolicitationRegister();
		// The target comes from shared guild work state rather than from this dialog, so the
		// selected member has to be stored there before the invite button is clicked.
		aPIRequestTeamSolicitationRegister.targetUserId = masterDataManager.guildWork.GuildMemberData.userId;
		APIAgent.Instance.Access<APIResponseBase>(aPIRequestTeamSolicitationRegister, delegate(APIResponseBase res)
		{
			this.cbSuccessForCardDeckEdit();
		}, delegate(APIError e)
		{
			this.cbErrorForCardDeckEdit();
		}, null, false, false, false, false, -1, -1, 0f, false);
	}

	private void cbSuccessForCardDeckEdit()
	{
		LogHelper.Log("UIDialogGuildSearchMembersDetail::cbSuccessForCardDeckEdit!!!!!!!!!");
	}

	private void cbErrorForCardDeckEdit()
	{
		LogHelper.Log("UIDialogGuildSearchMembersDetail::cbErrorForCardDeckEdit!!!!!!!!!");
	}
}
