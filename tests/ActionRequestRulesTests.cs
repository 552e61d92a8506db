/*
 * Checks the order and cancelling rules of the client's request queue through its handlers. Each
 * callback made by Answer appends its name to answered, so a test waits for the last expected name
 * and then compares the whole order.
 */
using System;
using System.Collections.Generic;
using Xunit;

[Collection("Game")]
public class ActionRequestRulesTests : IDisposable
{
	readonly GameTestHost host = new GameTestHost();
	readonly List<string> answered = new List<string>();

	public void Dispose() { host.Dispose(); }

	ActionRequest.RequestCallback Answer(string name)
	{
		return (type, data) => answered.Add(name);
	}

	[Fact]
	public void CancelSideLoading_DropsOnlyTheQueuedRequestWithThatCallback()
	{
		bool mailAnswered = false;
		// cancelGetMail is expected to drop only the mail request queued between the other two.
		// The list and gifts callbacks still answer in order, and the mail callback never runs.
		MailGetter.Destroy();
		ChallengeRequestHandler.GetChallengeList(Answer("list"));
		MailGetter.GetInstance().getUserMail(mails => mailAnswered = true, false);
		ProfileRequestHandler.GetUserGifts(Answer("gifts"));

		MailGetter.GetInstance().cancelGetMail();
		host.Wait(() => answered.Contains("gifts"));

		Assert.Equal(new[] { "list", "gifts" }, answered);
		Assert.False(mailAnswered);
	}

	[Fact]
	public void FrontRequest_WaitsForTheQueuedSideRequests()
	{
		ChallengeRequestHandler.GetChallengeList(Answer("list"));
		ChallengeRequestHandler.GetChallengeLogs(Answer("logs"));
		MailRequestHandler.GetUserMails(Answer("mails"), true);

		host.Wait(() => answered.Contains("mails"));

		Assert.Equal(new[] { "list", "logs", "mails" }, answered);
		Assert.True(ActionRequest.GetInstance().isRequestDataReady());
	}

	[Fact]
	public void Retry_AfterAFailedSideRequestAlsoSendsTheFrontRequestQueuedBehindIt()
	{
		string live = ConfigUrl.ServerURL;
		// The list request fails against the closed port and shows the retry popup. The live
		// address is put back before the retry click, which must then send the list request and
		// the mails request queued behind it.
		BootTests.ServerDown();
		ChallengeRequestHandler.GetChallengeList(Answer("list"));
		MailRequestHandler.GetUserMails(Answer("mails"), true);
		host.Wait(() => host.Loader.systemPopup.activeSelf);

		ConfigUrl.SetServerURL(live);
		UICamera.Notify(host.Loader.tweenClose.gameObject, "OnClick", null);
		host.Wait(() => answered.Contains("mails"));

		Assert.Equal(new[] { "list", "mails" }, answered);
	}
}
