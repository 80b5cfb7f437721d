using System;
using System.Globalization;
using System.Windows.Controls;
using System.Xml;
using dalnetix;

namespace hs_client_quad_email
{
    /// <summary>
    /// The setup dialog of an account (on the client's keyboard popup). When the user defines the
    /// accounts it edits name, server, port, login and password, the protocol (POP3/IMAP), SSL,
    /// removing read mail from the server, and deleting the account; else only login and
    /// password of a project account. OK writes the fields back into the account.
    /// </summary>
    class CConfigEmailAccountDialog : CAlphaPopupBase
    {
        public delegate void dlgOnAction();

        private const int keyOk = 1;
        private const int keyEscape = 2;
        private const int keyProtocol = 10;
        private const int keySsl = 11;
        private const int keyRemoveFromServer = 12;
        private const int keyDelete = 13;

        private static string titleKey = "#email.setup.title";

        private bool userDefine;
        private CEmailAccount account;
        private ServerProtocolType protocol;
        private bool ssl;
        private bool removeFromServer;
        private bool delete;

        private CAlphaPopupHeader header;
        private CAlphaPopupField fieldName;
        private CAlphaPopupField fieldServer;
        private CAlphaPopupField fieldPort;
        private CAlphaPopupField fieldLogin;
        private CAlphaPopupField fieldPassword;
        private CPopupClickArea clickProtocol;
        private CPopupClickArea clickSsl;
        private CPopupClickArea clickRemoveFromServer;
        private CPopupClickArea clickDelete;
        private CPopupClickArea clickOk;
        private CPopupClickArea clickEsc;

        public dlgOnAction _onOk;
        public dlgOnAction _onAbort;

        /// <summary>
        /// 1: the account is new; 0: an account of the list is edited.
        /// </summary>
        public int AccountState { get; set; }

        /// <summary>
        /// Design data of the dialog (&lt;popup_server title=".."/&gt;): the key of its title.
        /// </summary>
        public static void loadXmlData(XmlReader xml)
        {
            string title = xml.GetAttribute("title");
            if (!string.IsNullOrEmpty(title)) titleKey = title;
        }

        public void run(bool userDefine)
        {
            this.userDefine = userDefine;
            try
            {
                base.run(CQuadEnvironment._item.mainCanvas);

                header = new CAlphaPopupHeader(_defaultHeaderData);
                header.run(this);
                header._title = titleKey;

                fieldName = CreateField(0, "#email.setup.name");
                fieldServer = CreateField(1, "#email.setup.server");
                fieldPort = CreateField(2, "#email.setup.port");
                fieldLogin = CreateField(3, "#email.setup.login");
                fieldPassword = CreateField(4, "#email.setup.password");
                fieldPassword._isPassword = true;

                if (userDefine)
                {
                    clickProtocol = CPopupClickArea.create(this, ClickButtonData[0, 0], this, keyProtocol);
                    clickSsl = CPopupClickArea.create(this, ClickButtonData[0, 1], this, keySsl);
                    clickSsl._text = "#email.setup.ssl";
                    clickRemoveFromServer = CPopupClickArea.create(this, ClickButtonData[1, 0], this, keyRemoveFromServer);
                    clickRemoveFromServer._text = "#email.setup.removefromserver";
                    clickDelete = CPopupClickArea.create(this, ClickButtonData[1, 1], this, keyDelete);
                    clickDelete._text = "#email.setup.delete";
                }
                else
                {
                    fieldName._isDisabled = true;
                    fieldServer._isDisabled = true;
                    fieldPort._isDisabled = true;
                }

                clickOk = CPopupClickArea.create(this, _defaultClickOkData, this, keyOk);
                clickEsc = CPopupClickArea.create(this, _defaultClickEscData, this, keyEscape);
            }
            catch (Exception e)
            {
                CLog.logError(GetType().FullName, e);
            }
        }

        /// <summary>
        /// Puts the account's settings into the fields; OK writes them back into this account.
        /// </summary>
        public void storeData(CEmailAccount account)
        {
            this.account = account;
            fieldName._value = account.AccountName;
            fieldServer._value = account.Server;
            fieldPort._value = account.Port.ToString(CultureInfo.InvariantCulture);
            fieldLogin._value = account.Login;
            fieldPassword._value = account.Password;
            protocol = account.Protocol;
            ssl = account.SSL;
            removeFromServer = account.RemoveFromServer;
            delete = false;
            ShowStates();
        }

        public new void clear()
        {
            try
            {
                foreach (var area in new[] { clickProtocol, clickSsl, clickRemoveFromServer, clickDelete, clickOk, clickEsc })
                {
                    if (area != null) area.clear();
                }
                foreach (var field in new[] { fieldName, fieldServer, fieldPort, fieldLogin, fieldPassword })
                {
                    if (field != null) field.clear();
                }
                if (header != null) header.clear();
                base.clear();
                account = null;
                _onOk = null;
                _onAbort = null;
            }
            catch (Exception e)
            {
                CLog.logError(GetType().FullName, e);
            }
        }

        public override void onKeyUp(int key, bool isPrimary)
        {
            if (!isPrimary) return;
            switch (key)
            {
                case keyOk:
                    Confirm();
                    break;
                case keyEscape:
                    if (_onAbort != null) _onAbort();
                    break;
                case keyProtocol:
                    protocol = protocol == ServerProtocolType.POP3 ? ServerProtocolType.IMAP : ServerProtocolType.POP3;
                    ShowStates();
                    break;
                case keySsl:
                    ssl = !ssl;
                    ShowStates();
                    break;
                case keyRemoveFromServer:
                    removeFromServer = !removeFromServer;
                    ShowStates();
                    break;
                case keyDelete:
                    delete = !delete;
                    ShowStates();
                    break;
            }
        }

        private void Confirm()
        {
            if (account == null) return;
            account.Login = fieldLogin._value;
            account.Password = fieldPassword._value;
            if (userDefine)
            {
                account.AccountName = fieldName._value;
                account.Server = fieldServer._value;
                int port;
                if (int.TryParse(fieldPort._value, NumberStyles.Integer, CultureInfo.InvariantCulture, out port)) account.Port = port;
                account.Protocol = protocol;
                account.SSL = ssl;
                account.RemoveFromServer = removeFromServer;
                account.DeleteFlag = delete && AccountState == 0;
            }
            if (_onOk != null) _onOk();
        }

        private void ShowStates()
        {
            if (clickProtocol == null) return;
            clickProtocol._text = new ServerProtocol { type = protocol }.ToString();
            clickSsl._secState = ssl;
            clickRemoveFromServer._secState = removeFromServer;
            clickDelete._secState = delete;
            clickDelete._visible = AccountState == 0;
        }

        private CAlphaPopupField CreateField(int row, string caption)
        {
            CAlphaPopupField field = myInputList.createInputField(InputFieldData[row]);
            field._caption = caption;
            return field;
        }
    }
}
