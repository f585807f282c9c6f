/*
 * Shows the crew's notice and introduction text and, for a Master only, lets both be edited
 * through UIInput fields. On submit, the text is checked against the slang filter. Rejected text
 * produces a message box naming the offending word. Accepted text is sent to the server as a
 * "/guild" chat command and also written straight into the local MyAccount crew stock, without
 * waiting for a reply.
 */
using System;
using RALNEZO.Content;
using RALNEZO.Content.Flyweight;
using RALNEZO.Network;
using UnityEngine;
using MyAccount = RALNEZO.Content.Instance.MyAccount;

namespace RALNEZO
{
    public class CrewNoticeWidget : ICrewUI
    {
        protected override void _OnInit()
        {
            Build();
        }

        private void Build()
        {
            // Both labels are filled from the cached crew stock, so the server is not asked again.
            FindChild<UILabel>("LABEL.CrewNotice").text = MyAccount.Inst.crew.stock.notice;
            FindChild<UILabel>("LABEL.CrewPromote").text = MyAccount.Inst.crew.stock.introduce;

            if (MyAccount.Inst.crewMyInfo.stock.permission == (long)Define.CrewGrade.Master)
            {
                // Input text colour is copied from the matching label so editing looks the same as
                // the displayed text.
                FindChild<UIInput>("BT.EditNotice").activeTextColor = FindChild<UILabel>("LABEL.CrewNotice").color;
                FindChild<UIInput>("BT.EditPromote").activeTextColor = FindChild<UILabel>("LABEL.CrewPromote").color;
                EventDelegate.Add(FindChild<UIInput>("BT.EditNotice").onSubmit, OnSubmitNotice);
                EventDelegate.Add(FindChild<UIInput>("BT.EditPromote").onSubmit, OnSubmitPromote);
            }
            else
            {
                // Non-Masters have the edit inputs hidden and never receive submit handlers.
                FindChild("BT.EditNotice").SetActive(false);
                FindChild("BT.EditPromote").SetActive(false);
            }
        }

        private void OnSubmitNotice()
        {
            string back = FindChild<UIInput>("BT.EditNotice").value;
            Dev.Log.Warning("Notice : " + back);

            // A non-null result is the offending word found in the text; null means the text
            // passed the filter.
            string bad = Content.Flyweight.TableLoaderSingle<SlangFilterPool>.INST.GetBadword(back);

            Content.Instance.Localize windowTitle = Content.Flyweight.Localize.POOL.Create("DC_Mobile");

            if (bad != null)
            {
                Content.Instance.Localize invalidWord = Content.Flyweight.Localize.POOL.Create("Can not use word.");
                // The <Etc> placeholder is replaced with the offending word before the box is
                // shown, and then the submit stops without sending anything.
                invalidWord.Set("<Etc>", bad);
                MessageBox.Open(windowTitle.ToString(), invalidWord.ToString(), MessageBox.Type.Message);
                return;
            }

            GeneralCmdReq request = GeneralCmdReq.Instance();
            // The notice travels as a slash command with the raw text appended after a space.
            request.cmd = "/guild notice " + back;
            Proxy.Send(request, false);

            // The stock is read into a local, changed and assigned back, so the change reaches
            // MyAccount whether Stock is a struct or a class.
            Content.Instance.Crew.Stock crewStock = MyAccount.Inst.crew.stock;
            crewStock.notice = back;
            MyAccount.Inst.crew.stock = crewStock;
        }

        /// <summary>
        /// Same flow as OnSubmitNotice, but for the introduction text and the "/guild intro"
        /// command.
        /// </summary>
        private void OnSubmitPromote()
        {
            string back = FindChild<UIInput>("BT.EditPromote").value;
            Dev.Log.Warning("Introduce : " + back);

            string bad = Content.Flyweight.TableLoaderSingle<SlangFilterPool>.INST.GetBadword(back);

            Content.Instance.Localize windowTitle = Content.Flyweight.Localize.POOL.Create("DC_Mobile");

            if (bad != null)
            {
                Content.Instance.Localize invalidWord = Content.Flyweight.Localize.POOL.Create("Can not use word.");
                invalidWord.Set("<Etc>", bad);
                MessageBox.Open(windowTitle.ToString(), invalidWord.ToString(), MessageBox.Type.Message);
                return;
            }

            GeneralCmdReq request = GeneralCmdReq.Instance();
            request.cmd = "/guild intro " + back;
            Proxy.Send(request, false);

            Content.Instance.Crew.Stock crewStock = MyAccount.Inst.crew.stock;
            crewStock.introduce = back;
            MyAccount.Inst.crew.stock = crewStock;
        }
    }
}
