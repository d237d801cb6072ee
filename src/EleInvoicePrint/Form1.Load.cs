/*
 * Runs the main form's startup: it settles the license state, then restores saved settings,
 * prepares the local Access database and fills the output-item lists. Licensing first scans for
 * USB keys. A key counts only if its RSA-encrypted certificate names this software type and the
 * key's own hardware ID, and the clock is checked against the key's stored last-use date. If no
 * key passes, a registry license bound to the MAC address or CPU ID is tried, and without one a
 * registry trial with a deadline and a day counter. The result is kept in the shared fields
 * fKeyValid, fExistAuthMsg and KeyType and in which controls stay enabled.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.IO;
using System.Security.Cryptography;
using General.Utility;
using AccessHelper;
using ADOX;
using DemoQrCode;

namespace EleInvoicePrint
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Order matters: the license checks run before any settings are loaded, and an expired or
        /// mismatched license disables the work controls and brings the authorization tab forward.
        /// Several paths end the process through Environment.Exit.
        /// </summary>
        void Form1_Load(object sender, EventArgs e)
        {
            toolStripProgressBar1.Visible = false;
            // Starts as invalid; only a verified USB certificate or registry license inside its
            // date range sets it to true.
            fKeyValid = false;
            //试用时禁用系统信息设置
            getSoftAuth.Parent = null;
            // Setting Parent to null removes these tab pages from the tab control. The license
            // paths below put getSoftAuth back by setting its Parent to tabControl1.
            gsxxSetPage.Parent = null;
            // Empty until a USB key's ID has been verified, when it shows that ID.
            toolStripStatusLabel3.Text = "";  //加密锁ID显示
            // Sets both pickers to now with one chained assignment.
            dateTimePicker1.Value = dateTimePicker2.Value = DateTime.Now;
            linkLabel1.Text = "最新版本 资源备用链接";
            // Each Links.Add call takes a start index and a length in linkLabel1's text, so the
            // first four characters and the six characters from index 5 become two separate
            // clickable links.
            linkLabel1.Links.Add(0, 4, @"http://www.invoice-tools.example/etcAcct");
            linkLabel1.Links.Add(5, 6, @"https://github.com/example-user/SmartTools");

            string content = @"http://wpa.qq.com/msgrd?v=3&uin=123456789&site=qq&menu=yes";
            // The same content string is encoded twice, each time scaled to the width and height
            // of its picture box.
            pictureBox1.Image = BarcodeHelper.Generate1(content, pictureBox1.Width, pictureBox1.Height);
            pictureBox2.Image = BarcodeHelper.Generate1(content, pictureBox2.Width, pictureBox2.Height);
            
            // Stays 0 when the log is missing, so the size check below does nothing on a first
            // run.
            long logFileSize = 0;
            if (System.IO.File.Exists(ErrLogFile))
            {
               logFileSize= new FileInfo(ErrLogFile).Length;
            }

            // 50 * 1024 * 1024 is 52,428,800 bytes; a larger error log is emptied before this run
            // appends new lines to it.
            if (logFileSize > 50 * 1024 * 1024)
            {
                ClearFileContent(ErrLogFile);
            }

             #region USB加密锁授权签名检测
            // Set when any key port answers. It is used after the loop to tell "no key present"
            // apart from "key present but not accepted".
            bool existUsbKey = false;
            // Probes up to ten key slots in order. The scan stops at the first index where
            // FindPort fails, so keys are only reached through consecutive indices starting at 0.
            for (int i = 0; i < 10; i++)
            {
                //获取设备列表
                if (mSoftkey.FindPort(i, ref DevicePath) != 0)
                {
                    // Clearing the path on failure also keeps the DevicePath check below from
                    // running on a stale value.
                    DevicePath = string.Empty;
                    break;
                }
                else
                {
                    existUsbKey = true;
                }
                // From here on, DevicePath is the one FindPort just filled in for index i, and
                // each key call below passes it.
                if (DevicePath != string.Empty) //锁存在
                {
                    //日期回退判断
                    string prsntday = DateTime.Now.ToString("yyyy-MM-dd");
                    string retValOne = "";
                    Int16 wAddrOne = 0;
                    int nRetValOne = readstringex(ref retValOne, (Int16)wAddrOne, @"ffffffff", @"ffffffff");
                    if (nRetValOne != 0)
                    {
                        MessageBox.Show("未能从加密锁中获取授权证书，错误码为：" + nRetValOne + "\r\n请将错误码反馈给服务人员!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        AppendNewData2TxtFile(ErrLogFile, DateTime.Now.ToString()  + "   软件检测到电脑已插入加密锁，但未能从加密锁中获取授权证书；错误码为：" + nRetValOne);
                    }
                    // Removing the dashes turns both dates into yyyyMMdd integers. Their numeric
                    // order then matches calendar order, because year, month and day have fixed
                    // widths from most to least significant.
                    string tmpPrsntday = prsntday.Replace("-", "");
                    string tmpRetValOne= retValOne.Replace("-", "");
                    int intVal1 = 0, intVal2 = 0;
                    //判断是否使用时间回退
                    if ((Int32.TryParse(tmpPrsntday, out intVal1) && Int32.TryParse(tmpRetValOne, out intVal2)))
                    {
                        // Today earlier than the stored last-use date means the system clock was
                        // set back, or the key was last used on a machine whose clock ran ahead.
                        if (intVal1 < intVal2)
                        {
                            //判断是否能从网络获取时间
                            int yy = 10;
                            string nettm = string.Empty;
                            // Up to ten tries one second apart, so startup can block the UI for
                            // about ten seconds when no network time is available.
                            while (yy > 0)
                            {
                                yy--;
                                nettm = getNetTimeUser();
                                if (!nettm.Equals(string.Empty))
                                    break;
                                Thread.Sleep(1000);
                            }
                            // With no network time to settle the question, the program quits
                            // instead of trusting the local clock.
                            if (nettm.Equals(string.Empty))//没能获得网络时间提示到期
                            {
                                MessageBox.Show("本台电脑系统时间早于上次使用加密锁的时间\r\n,请将本台电脑时间设定不早于" + retValOne +"；否则无法正常使用！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                System.Environment.Exit(0);
                            }
                            else
                            {
                               // Only the day part of the network time is compared. If the system
                               // day equals it, the clock is accepted and the check continues with
                               // the certificate read below.
                               string nettmymd = Convert.ToDateTime(nettm).ToString("yyyyMMdd");                    
                                if (!tmpPrsntday.Equals(nettmymd))
                                {
                                    MessageBox.Show("本台电脑系统时间未与网络时间同步,请检测本台电脑时间设置！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    System.Environment.Exit(0);
                                }
                            }                          
                        }

                        // The license certificate is kept on the key at address 50, separate from
                        // the last-use date at address 0.
                        string strRet = "";
                        Int16 wAddr = 50;
                        int nRetVal = readstringex(ref strRet, (Int16)wAddr, @"ffffffff", @"ffffffff");
                        // A failed read is only logged; the loop then moves on to the next key
                        // index.
                        if (nRetVal != 0)
                        {
                            AppendNewData2TxtFile(ErrLogFile, DateTime.Now.ToString() + "   软件检测到电脑已插入加密锁，但未能读取到有效数据；错误码为：" + nRetVal);
                        }
                        else
                        {
                            // An empty decryption result is taken to mean the key holds no
                            // certificate for this private key.
                            string authMsg = rsaHelper.RSACrypt.decryptData(strRet, privatekey, "UTF-8");
                            if (authMsg.Equals(string.Empty))
                            {
                                AppendNewData2TxtFile(ErrLogFile, DateTime.Now.ToString() + "   加密锁【编号：" + i + "】，未授权");
                            }
                            else
                            {
                                // The decrypted certificate is comma-separated: field 0 is the
                                // expiry date, field 1 the key ID it was issued for, field 2 the
                                // software type. Fewer than three fields, or another software
                                // type, rejects the key.
                                string[] tmpFlds = authMsg.Split(',');
                                if (tmpFlds.Length < 3 || !tmpFlds[2].Equals(SoftType.EtcUsb))
                                {
                                    if (tmpFlds.Length < 3)
                                    {
                                        AppendNewData2TxtFile(ErrLogFile, DateTime.Now.ToString() + "   加密锁【编号：" + i + "】，授权信息错误！");
                                    }
                                    else
                                    {
                                        // With at least three fields, field 1 is the ID the
                                        // certificate names, and it is logged here.
                                        AppendNewData2TxtFile(ErrLogFile, DateTime.Now.ToString() + "   加密锁【ID：" + tmpFlds[1] + "】，授权信息与本软件不匹配！");

                                    }
                                }else {
                                    //检查ID
                                    int nID1 = 0, nID2 = 0;

                                    if (mSoftkey.GetID(ref nID1, ref nID2,DevicePath) != 0)
                                    {
                                        MessageBox.Show("获取加密锁ID错误", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        keyid = string.Empty;
                                    }
                                    else
                                    {
                                        // Two 32-bit IDs, each formatted as eight uppercase hex
                                        // digits, give a 16-character key ID that must equal
                                        // certificate field 1 exactly.
                                        keyid = nID1.ToString("X8") + nID2.ToString("X8");
                                    }

                                    //获取短ID
                                    string productDate = "";
                                    nRetVal = mSoftkey.GetProduceDate(ref productDate,DevicePath);
                                    if (nRetVal != 0)
                                    {
                                        MessageBox.Show("获取加密锁短ID错误。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }

                                    // The certificate is bound to one physical key, so a
                                    // certificate copied onto another key fails here.
                                    if (tmpFlds[1] != keyid || keyid == string.Empty)
                                    {
                                        fKeyValid = false;
                                        AppendNewData2TxtFile(ErrLogFile, DateTime.Now.ToString() + "   加密锁【编号：" + i + "】 ID不匹配！");
                                    }
                                    else
                                    {
                                        //显示设备ID
                                        //有加密锁时数据保存在加密锁中，无法更新注册表
                                        toolStripStatusLabel3.Text = "加密锁ID:"  + keyid;

                                        Int16 wDataAddr = (Int16)(0x00000000);
                                        nRetVal = writeData(prsntday, wDataAddr, "ffffffff", "ffffffff");
                                        if (nRetVal != 0)
                                        {
                                            MessageBox.Show("未能将数据与加密锁同步，错误码为：" + nRetVal + "\r\n请将错误码反馈给服务人员!", "提示", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                        }
                                        // From here this key is the license source. The value also
                                        // turns off the hardware and trial checks after the loop.
                                        KeyType = KEY_TYPE.USB_KEY;

                                        string shouquanRiqi = tmpFlds[0].Replace("-", "");
                                        int i_shouquanRiqi = 0;
                                        // The expiry field must parse as a yyyyMMdd integer after
                                        // its dashes are removed. Otherwise fKeyValid is false and
                                        // scanning stops.
                                        if (Int32.TryParse(shouquanRiqi, out i_shouquanRiqi))
                                        {
                                            // Today strictly after the expiry is rejected, so the
                                            // expiry day itself is still usable. Breaking out ends
                                            // the scan even though the key matched.
                                            if (intVal1 > i_shouquanRiqi)  //用户授权到期
                                            {
                                                MessageBox.Show("软件使用时间已到，授权请联系服务人员!\r\n联系方式：QQ 123456789", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                fKeyValid = false;
                                                SelPdfPath_btm.Enabled = false;
                                                SelExcelPath_btm.Enabled = false;
                                                FucSel_gb.Enabled = false;                                    
                                                OpBtmGroup_panel.Enabled = false;
                                                getSoftAuth.Parent = tabControl1;
                                                tabControl1.SelectedTab = getSoftAuth;
                                                break;
                                            }
                                            else if (intVal1 + 3 > i_shouquanRiqi)
                                            {
                                                fKeyValid = true;
                                                fExistAuthMsg = true;
                                                MessageBox.Show("软件即将在" + tmpFlds[0] + "到期！\r\n为不影响您正常使用，请及时联系服务人员进行授权！\r\n联系方式：QQ 123456789", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning); ;
                                                getSoftAuth.Parent = tabControl1;
                                                tabControl1.SelectedTab = getSoftAuth;
                                                break;
                                            }
                                            else
                                            {
                                                // Comfortably inside the license period: valid, no
                                                // message, and the scan stops at this key.
                                                fKeyValid = true;
                                                fExistAuthMsg = true;
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            fKeyValid = false;
                                            break;
                                        }                            
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Reached when some key answered but none passed the checks; KeyType is then marked
            // unknown and a single summary warning is shown.
            if (existUsbKey&&KeyType != KEY_TYPE.USB_KEY)
            {
                KeyType = KEY_TYPE.UNKOWN;
                MessageBox.Show("软件检测到电脑已插入加密锁，但其授权信息与本软件不匹配！\r\n如果您使用的是蓝鲸软件加密锁，请联系软件服务人员，否则请忽略本条提示！", "加密锁检测提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            #endregion
            // Also runs when no key was found at all, so machines without a key fall through to
            // the hardware-bound or trial license.
            if (KeyType != KEY_TYPE.USB_KEY)
            {
                        string hwinfo = string.Empty;
                        string cpuInfo = string.Empty;
                        string mac=string.Empty;
                        try
                        {
                            // The MAC address is the preferred hardware fingerprint, with its
                            // separators stripped so it can be matched as a plain substring of the
                            // license field.
                            mac = ComputerMsg.GetHardwareMsg.GetMacAddressByNetworkInformation();
                            // Only the first separator style found is removed, checked in order:
                            // colon, hyphen, full-width colon.
                            if (mac.Contains(":"))
                            {
                                mac = mac.Replace(":", "");
                            }
                            else if (mac.Contains("-"))
                            {
                                mac = mac.Replace("-", "");
                            }
                            else if (mac.Contains("："))
                            {
                                mac = mac.Replace("：", "");
                            }
                       
                        }
                        catch (Exception exx)
                        {
                            Console.WriteLine("获取电脑硬件信息失败:" + exx.Message);
                            MessageBox.Show("软件初始化失败！\r\n无法获取电脑硬件信息！\r\n" + exx.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        // An empty MAC, whether unreadable or from a failed call, falls back to
                        // the CPU ID. The values "unknow" or empty count as failure.
                        if (mac.Equals(string.Empty))
                        {
                            try
                            {
                                ComputerMsg.GetHardwareMsg gha = new ComputerMsg.GetHardwareMsg();
                                cpuInfo = gha.GetCpuID();
                            }
                            catch (Exception exx)
                            {
                                Console.WriteLine("获取电脑硬件信息失败:" + exx.Message);
                                MessageBox.Show("软件初始化失败！\r\n无法获取电脑硬件信息！\r\n" + exx.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);

                            }
                            if (cpuInfo.Equals("unknow") || cpuInfo.Equals(string.Empty))
                            {
                                Application.Exit();
                            }
                            else
                            {
                                hwinfo = cpuInfo;
                            }
                        }
                        else
                        {
                            hwinfo = mac;
                        }
                        // Set before the registry checks so later code sees the hardware-bound
                        // mode even when the trial path is taken.
                        KeyType = KEY_TYPE.PC_HW;
                        string nowDay = DateTime.Now.ToString("yyyyMMdd");
                        fExistAuthMsg = false;
                        EncryptHelper encryHelper = new EncryptHelper();

                        string prsntday = DateTime.Now.ToString("yyyyMMdd");
                        int i_prsntday = 0;
                        int i_lastopedat = 0;
                        // The registry stores the last-open date AES-encrypted. After decryption
                        // it is plain yyyyMMdd, and the set-back and once-per-day logic below
                        // compare against it.
                        string lastopedat = ReadReg(RegPath, "lasopedat");
                        if (!lastopedat.Equals(string.Empty))
                        {
                            lastopedat = encryHelper.AESDecrypt(lastopedat);
                        }
                        // AuthMsg is an RSA-encrypted activation code in the same comma format as
                        // the USB certificate. An empty value skips straight to the trial logic.
                        String txt = ReadReg(RegPath, "AuthMsg");

                        if (!txt.Equals(string.Empty))
                        {
                            // Unlike the USB path, exactly three fields are required here, and
                            // field 2 must name the CPU-bound software type.
                            string[] tmpFlds = rsaHelper.RSACrypt.decryptData(txt, privatekey, "UTF-8").Split(',');
                            //分解授权码
                            if (tmpFlds.Length == 3 && tmpFlds[2].Equals(SoftType.EtcCpu))
                            {
                                // Substring matching lets field 1 carry more than the bare
                                // fingerprint, as long as this machine's MAC or CPU ID appears
                                // inside it.
                                if (tmpFlds[1].Contains(hwinfo))
                                    {
                                        // Set as soon as the code matches this machine, even if it
                                        // has expired. That keeps the trial logic below from
                                        // running for an activated machine.
                                        fExistAuthMsg = true;
                                        string authDay = tmpFlds[0].Replace("-", "");
                                        string curDay = DateTime.Now.ToString("yyyyMMdd");
                                        // ParseInt returning 0 is treated as unparseable. If
                                        // either date fails, no validity decision is made and
                                        // fKeyValid keeps its value.
                                        if (ParseInt(authDay, 0) != 0 && ParseInt(curDay, 0) != 0)
                                        {
                                            // Here the expiry day itself already counts as
                                            // expired, because the test is >=. The USB path uses >
                                            // instead.
                                            if (ParseInt(curDay, 0) >= ParseInt(authDay, 0))
                                            {
                                                fKeyValid = false;
                                                MessageBox.Show("软件使用时间已到！\r\n请联系软件服务人员获取新的激活码！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                SelPdfPath_btm.Enabled = false;
                                                SelExcelPath_btm.Enabled = false;
                                                FucSel_gb.Enabled = false;
                                                OpBtmGroup_panel.Enabled = false;
                                                getSoftAuth.Parent = tabControl1;
                                                tabControl1.SelectedTab = getSoftAuth;
                                            }
                                            else
                                            {
                                                //判断是否使用时间回退
                                                Int32.TryParse(prsntday, out i_prsntday);
                                                Int32.TryParse(lastopedat, out i_lastopedat);
                                                // Same set-back test as the USB path, but with 50 ms
                                                // between network tries, and it only warns instead
                                                // of exiting.
                                                if (i_prsntday < i_lastopedat)
                                                {
                                                    //判断是否能从网络获取时间
                                                    int yy = 10;
                                                    string nettm = string.Empty;
                                                    while (yy > 0)
                                                    {
                                                        yy--;
                                                        nettm = getNetTimeUser();
                                                        if (!nettm.Equals(string.Empty))
                                                            break;
                                                        Thread.Sleep(50);
                                                    }
                                                    if (nettm.Equals(string.Empty))//没能获得网络时间提示到期
                                                    {
                                                        MessageBox.Show("本台电脑网络异常，请检测网络连接！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                    }
                                                    else
                                                    {
                                                        string nettmymd = Convert.ToDateTime(nettm).ToString("yyyyMMdd");

                                                        if (!curDay.Equals(nettmymd))
                                                        {                                                 
                                                            MessageBox.Show("本台电脑系统时间未与网络时间同步,请检查本台电脑时间设置！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                        }
                                                        else
                                                        {
                                                            // The network confirms the system day, so the stored
                                                            // last-open date was ahead. It is re-encrypted and
                                                            // reset to today.
                                                            lastopedat = encryHelper.AESEncrypt(prsntday);
                                                            ModifyReg(RegPath, "lasopedat", lastopedat, false);
                                                        }
                                                    }
                                                }
                                                // The set-back check above only shows messages, so a
                                                // matching unexpired activation code is valid
                                                // whatever it found.
                                                fKeyValid = true;
                                                // Within one month this warns on each of the three
                                                // days before expiry, because curDay + 3 >= authDay.
                                                if (ParseInt(curDay, 0) + 3 >= ParseInt(authDay, 0))
                                                {
                                                    MessageBox.Show("软件即将在" + authDay + "到期！\r\n为不影响您正常使用，请及时联系服务人员进行授权！\r\n联系方式：QQ 123456789", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                    getSoftAuth.Parent = tabControl1;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Reached when the activation code is well formed but
                                        // names other hardware; the work controls are locked.
                                        SelPdfPath_btm.Enabled = false;
                                        SelExcelPath_btm.Enabled = false;
                                        FucSel_gb.Enabled = false;
                                        OpBtmGroup_panel.Enabled = false;
                                        getSoftAuth.Parent = tabControl1;
                                        tabControl1.SelectedTab = getSoftAuth;
                                        fKeyValid = false;
                                        MessageBox.Show("不是与当前电脑相匹配的授权号。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                            }
                            else
                            {
                                // A code that does not decrypt to three fields of the CPU-bound
                                // type is rejected the same way.
                                SelPdfPath_btm.Enabled = false;
                                SelExcelPath_btm.Enabled = false;
                                FucSel_gb.Enabled = false;
                                OpBtmGroup_panel.Enabled = false;
                                getSoftAuth.Parent = tabControl1;
                                tabControl1.SelectedTab = getSoftAuth;
                                fKeyValid = false;
                                MessageBox.Show("不是有效的授权号。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }

                        }
                        //未试用
                        if (!fExistAuthMsg)
                        {

                            // The trial keeps a day counter and the deadline under RegPathBak, and
                            // a second copy of the deadline under RegPath. Both deadline copies
                            // must agree.
                            string userCntCode = ReadReg(RegPathBak, "cnt");
                            string lastPer = ReadReg(RegPathBak, "per");
                            string exisPer = ReadReg(RegPath, "per");

                            // A missing counter is seeded with its encrypted starting value. The
                            // end-of-trial test compares it with an upper bound 29 above that
                            // seed, so 30 increments push it past the bound.
                            if (userCntCode.Trim() == "")     //启动次数
                            {
                                int i_userCnt = 20130430;
                                string val = encryHelper.AESEncrypt(i_userCnt.ToString());
                                ModifyReg(RegPathBak, "cnt", val);
                            }

                            if (exisPer.Trim() == "" && lastPer.Trim() == "")   //启动时间
                            {
                                DateTime dtNow = DateTime.Now;
                                // The trial deadline is 30 calendar days from the first start,
                                // stored as yyyyMMdd.
                                DateTime dt = dtNow.AddDays(30);
                                string sTmp = dt.ToString("yyyyMMdd");
                                string val = encryHelper.AESEncrypt(sTmp);
                                ModifyReg(RegPath, "per", val);
                                ModifyReg(RegPathBak, "per", val);
                                val = encryHelper.AESEncrypt(nowDay);
                                // Records today as the last-open date, which the set-back and
                                // once-per-day checks read on later starts.
                                ModifyReg(RegPath, "lasopedat", val);
                                //获取md5密钥
                                Byte[] buffer;
                                buffer = System.Text.Encoding.Default.GetBytes(sTmp);
                                MD5CryptoServiceProvider MD5;
                                MD5 = new MD5CryptoServiceProvider();
                                // MD5 of the deadline string's bytes in the system default
                                // encoding, written as 32 uppercase hex characters with
                                // BitConverter's dashes removed.
                                string MD5Str = BitConverter.ToString(MD5.ComputeHash(buffer)).Replace("-", "");
                                ModifyReg(RegPath, "date", MD5Str);
                            }
                            else //判断是否使用时间回退
                            {
                                Int32.TryParse(nowDay, out i_prsntday);
                                Int32.TryParse(lastopedat, out i_lastopedat);
                                // Same set-back check as the activation path. It warns, or resets
                                // the stored date when the network confirms today.
                                if (i_prsntday < i_lastopedat)
                                {
                                    //判断是否能从网络获取时间
                                    int yy = 10;
                                    string nettm = string.Empty;
                                    while (yy > 0)
                                    {
                                        yy--;
                                        nettm = getNetTimeUser();
                                        if (!nettm.Equals(string.Empty))
                                            break;
                                        Thread.Sleep(50);
                                    }
                                    if (nettm.Equals(string.Empty))//没能获得网络时间提示到期
                                    {
                                        MessageBox.Show("本台电脑网络异常，请检测网络连接！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    }
                                    else
                                    {
                                        string nettmymd = Convert.ToDateTime(nettm).ToString("yyyyMMdd");
                                        if (!nowDay.Equals(nettmymd))
                                        {
                                            MessageBox.Show("本台电脑系统时间未与网络时间同步,请检查本台电脑时间设置！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                        }
                                        else
                                        {
                                            lastopedat = encryHelper.AESEncrypt(nowDay);
                                            ModifyReg(RegPath, "lasopedat", lastopedat, false);
                                        }
                                    }
                                }
                                // Counter and deadline are decrypted and parsed. A failed parse
                                // leaves 0, which counts as not over the limit for the counter.
                                string tmpVal = encryHelper.AESDecrypt(userCntCode);
                                int UserCnt = 0;
                                Int32.TryParse(tmpVal, out UserCnt);
                                string tmpPer = encryHelper.AESDecrypt(exisPer);
                                int iTmpPer = 0;
                                Int32.TryParse(tmpPer, out iTmpPer);
                                Int32.TryParse(nowDay, out i_prsntday);
                                // The trial ends when today is past the deadline, when the two
                                // encrypted deadline copies differ, or when the day counter
                                // exceeds its bound.
                                if (i_prsntday > iTmpPer || lastPer.Trim() != exisPer.Trim()
                                    || UserCnt > 20130459)
                                {
                                    MessageBox.Show("试用已结束，激活软件请联系服务人员,QQ123456789", "提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    SelPdfPath_btm.Enabled = false;
                                    SelExcelPath_btm.Enabled = false;
                                    FucSel_gb.Enabled = false;
                                    OpBtmGroup_panel.Enabled = false;
                                    getSoftAuth.Parent = tabControl1;
                                    tabControl1.SelectedTab = getSoftAuth;
                                }
                                else if (!nowDay.Equals(lastopedat))
                                {
                                    string val = string.Empty;
                                    val = encryHelper.AESEncrypt(nowDay);
                                    ModifyReg(RegPath, "lasopedat", val);
                                    UserCnt = UserCnt + 1;
                                    val = encryHelper.AESEncrypt(UserCnt.ToString());
                                    ModifyReg(RegPathBak, "cnt", val);
                                }
                            }
                        }
                    
            }
            // These three report files are emptied on every start, so they only hold results from
            // the current session.
            ClearFileContent(RepeatFiles);
            ClearFileContent(CanNotRecognizeFile);
            ClearFileContent(BuyerMsgErrFile);

            //2015-11-01 打印机初始化
            printHelper prtHelper = new printHelper();

            List<string> printArr = prtHelper.GetLocalPrinter();
            foreach (string s in printArr)
            {
                comboBox1.Items.Add(s);
            }
            System.Windows.Forms.PrintDialog printDialog = new PrintDialog();

            // Lists the paper sizes reported by a fresh PrintDialog's printer settings. Only names
            // containing an uppercase "A" or "B", such as A4 or B5, are offered in comboBox3.
            foreach (System.Drawing.Printing.PaperSize myPaperSize in printDialog.PrinterSettings.PaperSizes)
            {
                if (myPaperSize.PaperName.Contains("A")|| myPaperSize.PaperName.Contains("B"))
                {
                    comboBox3.Items.Add(myPaperSize.PaperName); 
                }
            }
          printDialog.Dispose();

            // A missing config file is treated as the first run: a desktop shortcut is made to the
            // executable named after the form's title in the program directory.
            if (!File.Exists(AppDomain.CurrentDomain.BaseDirectory + "\\" + SystemConfigHelper.CONFIG_FILE))
            {
                ShortcutCreatHelper.ShortcutCreator.CreateShortcutOnDesktop(this.Text, AppDomain.CurrentDomain.BaseDirectory + this.Text + ".exe", null, AppDomain.CurrentDomain.BaseDirectory + this.Text + ".exe");
                MessageBox.Show("已在桌面创建快捷方式\r\n后续使用建议从桌面快捷方式打开本软件！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            //初始化存放路径
            string tmpConfigData = string.Empty;
            // Each saved setting is read with an empty default. A non-empty value is restored,
            // otherwise a fallback is used.
            tmpConfigData = SystemConfigHelper.GetConfigData("PdfPath", string.Empty);
            if (tmpConfigData.Length > 0)
            {
                textBox4.Text = tmpConfigData;

            }
            tmpConfigData = SystemConfigHelper.GetConfigData("ExcelPath", string.Empty);
            if (tmpConfigData.Length > 0)
            {
                textBox5.Text = tmpConfigData;

            }

            //初始化打印配置
            tmpConfigData = SystemConfigHelper.GetConfigData("SelPrinterName", string.Empty);
            if (tmpConfigData.Length > 0)
            {
                comboBox1.Text = tmpConfigData;
            }
            else
            {
                comboBox1.Text = prtHelper.DefaultPrinter;
            }

            tmpConfigData = SystemConfigHelper.GetConfigData("PrintSize", string.Empty);
            if (tmpConfigData.Length > 0)
            {
                comboBox3.Text = tmpConfigData;
            }
            else
            {
                comboBox3.Text = "A4";
            }

            tmpConfigData = SystemConfigHelper.GetConfigData("PrintColor", string.Empty);
            if (tmpConfigData.Length > 0)
            {
                comboBox4.Text = tmpConfigData;
            }
            else
            {
                // Falls back to the first designer item, so comboBox4 and comboBox2 must have at
                // least one item or this indexer throws.
                comboBox4.Text = comboBox4.Items[0].ToString();
            }
            tmpConfigData = SystemConfigHelper.GetConfigData("PageLayout", string.Empty);
            if (tmpConfigData.Length > 0)
            {
                comboBox2.Text = tmpConfigData;
            }
            else
            {
                comboBox2.Text = comboBox2.Items[0].ToString();
            }

            //2015-01-28 默认为输出Excel表格模式,选中输出Excel表格窗口
            tmpConfigData = SystemConfigHelper.GetConfigData("FucSel", string.Empty);
            if (tmpConfigData.Length > 0)
            {
                // Only "PdfPrint" selects radioButton2. Any other saved value, or none, selects
                // the Excel output mode.
                if (tmpConfigData.Trim().Equals("OutExcel"))
                {
                    radioButton1.Checked = true;
                }
                else if (tmpConfigData.Trim().Equals("PdfPrint"))
                {
                    radioButton2.Checked = true;
                }
                else
                {
                    radioButton1.Checked = true;
                }
            }
            else
            {
                radioButton1.Checked = true;
            }

            // 2017-07-20 启用按钮功能
            if (radioButton1.Checked)
            {
                button10.Enabled = true;
                button1.Enabled = false;
            }
            else if (radioButton2.Checked)
            {
                button1.Enabled = true;
                button10.Enabled = false;
            }

            //PDF文件重命名功能 2016-10-27
            tmpConfigData = SystemConfigHelper.GetConfigData("RenamePdfEn", string.Empty);
            // The saved flag must be exactly "True" after trimming. Otherwise the two rename-style
            // options are disabled.
            if (tmpConfigData.Length > 0 && tmpConfigData.Trim().Equals("True"))
            {
                SelRenameInvoFile_cb.Checked = true;
                radioButton3.Enabled = true;
                radioButton4.Enabled = true;
            }
            else
            {
                radioButton3.Enabled = false;
                radioButton4.Enabled = false;
            }

            // An unrecognized saved value checks neither rename option. Only a missing value
            // defaults to radioButton3.
            tmpConfigData = SystemConfigHelper.GetConfigData("RenamePdfWay", string.Empty);
            if (tmpConfigData.Length > 0)
            {
                if (tmpConfigData.Trim().Equals("invoNo"))
                {
                    radioButton3.Checked = true;
                }
                else if (tmpConfigData.Trim().Equals("VehAndInvoNo"))
                {
                    radioButton4.Checked = true;
                }
            }
            else
            {
                radioButton3.Checked = true;
            }

            //增加核查购方信息功能
            tmpConfigData = SystemConfigHelper.GetConfigData("CheckBuyerMsg", string.Empty);
            if (tmpConfigData.Length > 0)
            {
                // Only the exact string "Y" turns buyer-info checking on.
                if (tmpConfigData.Trim().Equals("Y"))
                {
                    CheckFpGfxx_cb.Checked = true;
                }
                else
                {
                    CheckFpGfxx_cb.Checked = false;
                }
            }
            else
            {
                CheckFpGfxx_cb.Checked = false;
            }

            tmpConfigData = SystemConfigHelper.GetConfigData("BuyerName", string.Empty);
            if (tmpConfigData.Length > 0)
            {
                BuyerName_tb.Text = tmpConfigData;
            }
            else
            {
                BuyerName_tb.Text = "";
            }

            tmpConfigData = SystemConfigHelper.GetConfigData("BuyerTaxNo", string.Empty);
            if (tmpConfigData.Length > 0)
            {
                BuyerTaxNo_tb.Text = tmpConfigData;
            }
            else
            {
                BuyerTaxNo_tb.Text = "";
            }

            //2017-07-20 增加无税通行费清单
            tmpConfigData = SystemConfigHelper.GetConfigData("OnlyPrintNoTaxInvo", string.Empty);
            // The two no-tax invoice flags use the same exact "True" test as RenamePdfEn.
            if (tmpConfigData.Length > 0 && tmpConfigData.Trim().Equals("True"))
            {
                PrintNoTaxInvo_cb.Checked = true;

            }
            else
            {
                PrintNoTaxInvo_cb.Checked = false;
            }

            tmpConfigData = SystemConfigHelper.GetConfigData("FindNoTaxInvo", string.Empty);
            if (tmpConfigData.Length > 0 && tmpConfigData.Trim().Equals("True"))
            {
                FindNoTaxInvo_cb.Checked = true;

            }
            else
            {
                FindNoTaxInvo_cb.Checked = false;
            }

            //数据库文件创建 
            if (!File.Exists(DbFileFullName))
            {
                // With no database file, three tables are created: record, with five nullable
                // 255-character text columns; PcHwMsg, with three; and dbFileMsg, holding the
                // creation time.
                myAccessHelp = new AccessHelper.AccessHelp();
                //创建数据库文件
                Column columnInputDate = new Column();
                Column columnInvoiceNo = new Column();
                Column columnAmount = new Column();
                Column columnInvoiceDate = new Column();
                Column columnVehNo = new Column();

                columnInputDate.Type = DataTypeEnum.adLongVarWChar;
                columnInputDate.DefinedSize = 255;
                columnInputDate.Name = "InputDate";
                columnInputDate.Attributes = ColumnAttributesEnum.adColNullable;

                columnInvoiceNo.Type = DataTypeEnum.adLongVarWChar;
                columnInvoiceNo.DefinedSize = 255;
                columnInvoiceNo.Name = "InvoiceNo";
                columnInvoiceNo.Attributes = ColumnAttributesEnum.adColNullable;

                columnAmount.Type = DataTypeEnum.adLongVarWChar;
                columnAmount.DefinedSize = 255;
                columnAmount.Name = "Amount";
                columnAmount.Attributes = ColumnAttributesEnum.adColNullable;

                columnInvoiceDate.Type = DataTypeEnum.adLongVarWChar;
                columnInvoiceDate.DefinedSize = 255;
                columnInvoiceDate.Name = "InvoiceDate";
                columnInvoiceDate.Attributes = ColumnAttributesEnum.adColNullable;

                columnVehNo.Type = DataTypeEnum.adLongVarWChar;
                columnVehNo.DefinedSize = 255;
                columnVehNo.Name = "VehNo";
                columnVehNo.Attributes = ColumnAttributesEnum.adColNullable;

                // The first CreateAccessTab call presumably creates the password-protected file
                // named by DbFileFullName, and the later calls add their tables to it.
                myAccessHelp.CreateAccessTab(DbFileFullName, DbPsw, "record",
                    new Column[] { columnInputDate, columnInvoiceNo, columnAmount, columnInvoiceDate,columnVehNo });

                //创建PC硬件信息表
                Column[] columnPcHwMsg = new Column[3] { 
                    new Column(),
                    new Column(),
                    new Column()
                };
                columnPcHwMsg[0].Type = DataTypeEnum.adLongVarWChar;
                columnPcHwMsg[0].DefinedSize = 255;
                columnPcHwMsg[0].Name = "pcHwMsg";
                columnPcHwMsg[0].Attributes = ColumnAttributesEnum.adColNullable;

                columnPcHwMsg[1].Type = DataTypeEnum.adLongVarWChar;
                columnPcHwMsg[1].DefinedSize = 255;
                columnPcHwMsg[1].Name = "macAddr";
                columnPcHwMsg[1].Attributes = ColumnAttributesEnum.adColNullable;

                columnPcHwMsg[2].Type = DataTypeEnum.adLongVarWChar;
                columnPcHwMsg[2].DefinedSize = 255;
                columnPcHwMsg[2].Name = "diskId";
                columnPcHwMsg[2].Attributes = ColumnAttributesEnum.adColNullable;

                myAccessHelp.CreateAccessTab(DbFileFullName, DbPsw, "PcHwMsg", columnPcHwMsg);

                //创建数据库时间字段
                Column columnDbCreateDate = new Column();               
                columnDbCreateDate.Type = DataTypeEnum.adLongVarWChar;
                columnDbCreateDate.DefinedSize = 255;
                columnDbCreateDate.Name = "dbCreateDate";
                columnDbCreateDate.Attributes = ColumnAttributesEnum.adColNullable;
                myAccessHelp.CreateAccessTab(DbFileFullName, DbPsw, "dbFileMsg",
                    new Column[] { columnDbCreateDate });

                AccessHelper.AccessItem itemTmp = new AccessItem();
                itemTmp.name = "dbCreateDate";
                // The creation time is stored as yyyy-MM-dd HH:mm:ss. The else branch takes the
                // text before its first "-" as the creation year.
                itemTmp.val = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                myAccessHelp.InsertNewVals(DbFileFullName, DbPsw, "dbFileMsg",
                            new AccessItem[] { itemTmp });

            }
            else
            {
                //判断数据库是否是陈旧数据库
                myAccessHelp = new AccessHelper.AccessHelp();
                // The database is kept per calendar year. When the stored creation year differs
                // from the current one, the user is offered a fresh database.
                string cjTime = myAccessHelp.getFirstRowValue(DbFileFullName, DbPsw, "dbFileMsg", "dbCreateDate");
                if (!cjTime.Equals(string.Empty))
                {
                    int indx = cjTime.IndexOf("-");
                    string cjNian = cjTime.Substring(0, indx);

                    string dqNian = DateTime.Now.ToString("yyyy");
                    if (!cjNian.Equals(dqNian))
                    {

                        DialogResult dResult = MessageBox.Show("数据库陈旧，数据库文件是" + cjNian + "年创建的！\r\n是否重新创建新的数据库？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (dResult == DialogResult.Yes)
                        {
                            string pathStr = bakupPath + @"\手动备份";
                            if (!System.IO.Directory.Exists(pathStr))
                            {
                                System.IO.Directory.CreateDirectory(pathStr);
                            }
                            FileInfo fileinf = new FileInfo(DbFileFullName);
                            // Strips the last extension and rebuilds the name with a timestamp and
                            // the lowercased extension. For example, "inv.MDB" becomes "inv_" +
                            // yyyyMMddHHmmss + ".mdb" under the manual-backup folder.
                            indx = fileinf.Name.LastIndexOf(".");
                            string fileNameAftrCh = fileinf.Name.Substring(0, indx);
                            string tmpStr = pathStr + "\\" + fileNameAftrCh + "_"
                              + DateTime.Now.ToString("yyyyMMddHHmmss")
                              + fileinf.Extension.ToLower();

                            try
                            {
                                // Copying before deleting keeps the data if the copy fails; the
                                // catch then leaves the old file in place.
                                System.IO.File.Copy(DbFileFullName, tmpStr);
                                System.IO.File.Delete(DbFileFullName);
                                MessageBox.Show("数据库备份成功,软件重启后自动创建" + dqNian + "数据库！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                // After a restart the file is missing, so the creation branch
                                // above builds the new database.
                                Application.Restart();
                            }
                            catch (Exception exx)
                            {
                                MessageBox.Show("数据库文件更新异常！\r\n" + exx.Message, "提示", MessageBoxButtons.OK, MessageBoxIcon.Error);

                            }
                            fileinf = null;
                        }

                    }
                }
            }

            // Drops the helper reference; each use above created its own instance.
            myAccessHelp = null;

            if (fKeyValid)
            {
                KeyType = KEY_TYPE.PC_HW;
                if (KeyType == KEY_TYPE.USB_KEY)
                {
                    groupBox9.Enabled = false;
                }
            }
            //输出数据项目
            listBox1.Items.Clear();
            // listBox1 always lists all 17 exportable invoice fields in a fixed order.
            listBox1.Items.Add("发票种类");
            listBox1.Items.Add("发票代码");
            listBox1.Items.Add("发票号码");
            listBox1.Items.Add("项目名称");
            listBox1.Items.Add("开票金额");
            listBox1.Items.Add("税额");
            listBox1.Items.Add("税率");
            listBox1.Items.Add("价税合计");
            listBox1.Items.Add("开票日期");
            listBox1.Items.Add("发票校验码");
            listBox1.Items.Add("车牌号");
            listBox1.Items.Add("类型");
            listBox1.Items.Add("通行时间");
            listBox1.Items.Add("销方名称");
            listBox1.Items.Add("销方税号");
            listBox1.Items.Add("购方名称");
            listBox1.Items.Add("购方税号");

            string tmpline = null;
            listBox2.Items.Clear();
            // Without the export-item config, the flag is cleared and the method returns with
            // listBox2 left empty.
            if (!File.Exists(outItemsCfgFike))
            {
                fExpCfgFileExist = false;
                return;
            }
            fExpCfgFileExist = true;
            // Open the file using a stream reader.
            using (StreamReader sr = new StreamReader(outItemsCfgFike,Encoding.Default))
            {
                // Each line of the config file, read in the system default encoding, becomes one
                // selected export item in file order.
                while ((tmpline = sr.ReadLine()) != null)
                {
                    listBox2.Items.Add(tmpline);
                }
                sr.Dispose();
            }
        }
    }
}
