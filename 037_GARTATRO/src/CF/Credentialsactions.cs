using LS.Exceptions;
using GARTATRO.WS.Exclude;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace GARTATRO.CF
{
    public static class Credentialsactions
    {
        public static void Load(object sender, EventArgs e)
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext current = HttpContext.Current;
            var jsReturnObject = new JsReturnObject();
            if (page.IsPostBack)
            {
                try
                {
                    switch (current.Request.QueryString["action"])
                    {
                        case "editglobal":
                            AlterGlobal(ref jsReturnObject);
                            break;
                        case "editcred":
                            AlterCred(ref jsReturnObject);
                            break;
                        case "addcred":
                            Newcred(ref jsReturnObject);
                            break;
                        case "importcredentials":
                            ImportCredentials();
                            break;
                        default:
                            throw new CustomException("Action not found");
                    }
                    if (current.Request.QueryString["action"] != "confirmation" && current.Request.QueryString["action"] != "importcredentials")
                    {
                        page.Response.Write(jsReturnObject.GetJson());
                    }
                    Database.ExecuteDataset("UPDATE tsysupdate SET Credentials=getdate() WHERE Config=1");
                }
                catch (SqlException ex)
                {
                    jsReturnObject.AddedRows.Add(new string[] { " " });
                    jsReturnObject.Error = true;
                    if (ex.ErrorCode == -2146232060)
                    {
                        jsReturnObject.Emsg = "This credential name already exists! \n Please enter a unique credential name.";
                    }
                    else
                    {
                        jsReturnObject.Emsg = ex.ErrorCode + ": " + ex.Message;
                    }
                    page.Response.Write(jsReturnObject.GetJson());
                }
                catch (SqlCeException ex2)
                {
                    jsReturnObject.AddedRows.Add(new string[] { " " });
                    jsReturnObject.Error = true;
                    if (ex2.ErrorCode == -2147467259)
                    {
                        jsReturnObject.Emsg = "This credential name already exists! \n Please enter a unique credential name.";
                    }
                    else
                    {
                        jsReturnObject.Emsg = ex2.ErrorCode + ": " + ex2.Message;
                    }
                    page.Response.Write(jsReturnObject.GetJson());
                }
                catch (Exception ex3)
                {
                    if (ex3.GetType() != typeof(CustomException))
                    {
                        ErrorLogging.LogToFile(ex3, "");
                    }
                    jsReturnObject.Error = true;
                    jsReturnObject.Emsg = ex3.Message;
                    page.Response.Write(jsReturnObject.GetJson());
                }
            }
            else
            {
                string text2;
                if ((text2 = current.Request["action"]) != null)
                {
                    if (text2 == "editglobal")
                    {
                        EditglobalJS();
                    }
                    else if (text2 == "delcred")
                    {
                        DelCred();
                    }
                    else if (text2 == "domaincredentials")
                    {
                        PostCredDomain(ref jsReturnObject);
                    }
                    else if (text2 == "delDomain")
                    {
                        PostDelDomain();
                    }
                    else if (text2 == "CredDomainPrior")
                    {
                        PostCredDomainPriority();
                    }
                    else if (text2 == "DeleteAssignedCred")
                    {
                        PostDeleteAssignedCred();
                    }
                    else if (text2 == "uniqueiptable")
                    {
                        PostCredUnique(ref jsReturnObject);
                    }
                    else if (text2 == "delIP")
                    {
                        PostDeleteIP();
                    }
                    else if (text2 == "deluniwindowscred")
                    {
                        PostDelUniwindowsCred();
                    }
                    else if (text2 == "clearsshcred")
                    {
                        PostClearSsh();
                    }
                    else if (text2 == "clearvmwarecred")
                    {
                        PostClearVmware();
                    }
                    else if (text2 == "delMapping")
                    {
                        PostDelMapping();
                    }
                    else
                    {
                        if (text2 != "editcred" && text2 != "addcred" && text2 != "loadimportcredentials")
                        {
                            throw new CustomException("Action not found");
                        }
                    }
                }
                else
                {
                    throw new CustomException("Action not found");
                }
                Database.ExecuteDataset("UPDATE tsysupdate SET Credentials=getdate() WHERE Config=1");
            }
        }

        private static void PostClearVmware()
        {
            Database.ExecuteNonQuery("UPDATE TsysCredentials SET Password='', Username='' Where Credtype = 4 and GlobalKey = 1");
        }

        private static void PostClearSsh()
        {
            Database.ExecuteNonQuery("UPDATE TsysCredentials SET Password='', Username='' Where Credtype = 3 and GlobalKey = 1");
        }

        public static DataTable Loadcreddetails(int id)
        {
            string text = "SELECT CredID,Credname,Username,Credtype,Blank,flags,SSHKey FROM tsysCredentials WHERE CredID=@id";
            var dbparameter = new IDbDataParameter[]
            {
                Database.NewDBParameter("@id", id)
            };
            return Database.ExecuteDataset(text, dbparameter);
        }

        private static void PostDelUniwindowsCred()
        {
            HttpContext current = HttpContext.Current;
            int num = int.Parse(current.Request["CredID"]);
            string text = current.Request["AssetUnique"];
            string text2 = "DELETE FROM tsysUniqueWindowsCredentials WHERE  AssetUnique=@asun AND CredID=@cid";
            var dbparameter = new IDbDataParameter[]
            {
                Database.NewDBParameter("@asun", text),
                Database.NewDBParameter("@cid", num)
            };
            Database.ExecuteNonQuery(text2, dbparameter);
        }

        private static void PostDeleteIP()
        {
            HttpContext current = HttpContext.Current;
            string text = current.Request["DomainName"];
            string text2 = "DELETE FROM tsysUniqueIPCredentials WHERE IPAddress=@id";
            var jsreturnObject = new[]
            {
                Database.NewDBParameter("@id", text)
            };
            Database.ExecuteNonQuery(text2, jsreturnObject);
        }

        private static void PostCredUnique(ref JsReturnObject jsonReturnObject)
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext current = HttpContext.Current;
            string text = current.Request["originalvalue"];
            string text2 = current.Request["value"];
            string text3 = "UPDATE tsysUniqueIPCredentials SET IPAddress=@newid WHERE IPAddress=@id";
            var dbparameter = new IDbDataParameter[]
            {
                Database.NewDBParameter("@id", text),
                Database.NewDBParameter("@newid", text2)
            };
            Database.ExecuteNonQuery(text3, dbparameter);
            jsonReturnObject.AddedRows.Add(new string[] { text2 });
            page.Response.Write(jsonReturnObject.GetJson());
        }

        private static void PostDeleteAssignedCred()
        {
            HttpContext current = HttpContext.Current;
            int num = int.Parse(current.Request.QueryString["CredID"]);
            string text = current.Request.QueryString["id"];
            string text2 = current.Request.QueryString["type"].Replace(" ", "");
            try
            {
                if (text2 == "dom")
                {
                    string text3 = "DELETE FROM tsysDomainCredentials WHERE DomainName=@p1 AND CredID=@p2";
                    var dbparameter = new[]
                    {
                        Database.NewDBParameter("@p1", text),
                        Database.NewDBParameter("@p2", num)
                    };
                    Database.ExecuteDataset(text3, dbparameter);
                }
                else if (text2 == "ip")
                {
                    string text4 = "DELETE FROM tsysUniqueIPCredentials WHERE IPAddress=@p1 AND CredID=@p2";
                    var dbparameter2 = new[]
                    {
                        Database.NewDBParameter("@p1", text),
                        Database.NewDBParameter("@p2", num)
                    };
                    Database.ExecuteDataset(text4, dbparameter2);
                }
                else if (text2 == "ipr" || text2 == "iprange")
                {
                    string text5 = "DELETE FROM tsysIPRangeCredentials WHERE CredID=@p2 AND IPrangeID=@p1";
                    var dbparameter3 = new[]
                    {
                        Database.NewDBParameter("@p2", num),
                        Database.NewDBParameter("@p1", text)
                    };
                    Database.ExecuteNonQuery(text5, dbparameter3);
                }
                AuditLog.Add(3, "Deleted assigned credential '" + text + "'. (Credential mapping)", User.Current());
            }
            catch (Exception)
            {
                throw new CustomException("Error while deleting Credential from database");
            }
        }

        private static void PostCredDomainPriority()
        {
            HttpContext current = HttpContext.Current;
            Page page = (Page)HttpContext.Current.Handler;
            string text = current.Request.QueryString["type"];
            int num = 1;
            foreach (string text2 in current.Request.Form)
            {
                page.Response.Write(num);
                int num2 = int.Parse(current.Request.Form.GetValues(text2)[0]);
                try
                {
                    IDbDataParameter[] array;
                    IDbDataParameter[] array2;
                    IDbDataParameter[] array3;
                    if (text == "domain")
                    {
                        string text3 = "UPDATE tsysDomainCredentials SET Priority=@p1 WHERE DomainName=@p2 AND CredID=@p3";
                        array = new IDbDataParameter[]
                        {
                            Database.NewDBParameter("@p1", num++),
                            Database.NewDBParameter("@p2", current.Request.QueryString["domain"]),
                            Database.NewDBParameter("@p3", num2)
                        };
                        Database.ExecuteDataset(text3, array);
                    }
                    else if (text == "All")
                    {
                        string text4 = "UPDATE tsysUniqueIPCredentials SET Priority=@p1 WHERE IpAddress=@p2 AND CredID=@p3";
                        array2 = new IDbDataParameter[]
                        {
                            Database.NewDBParameter("@p1", num++),
                            Database.NewDBParameter("@p2", current.Request.QueryString["domain"]),
                            Database.NewDBParameter("@p3", num2)
                        };
                        Database.ExecuteDataset(text4, array2);
                    }
                    else if (text == "iprange")
                    {
                        string text5 = "UPDATE tsysIPRangeCredentials SET Priority=@p1 WHERE IPrangeID=@p2 AND CredID=@p3";
                        array3 = new IDbDataParameter[]
                        {
                            Database.NewDBParameter("@p1", num++),
                            Database.NewDBParameter("@p2", current.Request.QueryString["domain"]),
                            Database.NewDBParameter("@p3", num2)
                        };
                        Database.ExecuteDataset(text5, array3);
                    }
                }
                catch (Exception)
                {
                    throw new CustomException("Error while saving priority to database");
                }
            }
            Database.ExecuteDataset("UPDATE tsysupdate SET Credentials=getdate() WHERE Config=1");
        }

        private static void PostDelDomain()
        {
            HttpContext current = HttpContext.Current;
            string text = current.Request["DomainName"];
            string text2 = "DELETE FROM tsysDomainCredentials WHERE DomainName=@p1";
            var dbparameter = new[]
            {
                Database.NewDBParameter("@p1", text)
            };
            Database.ExecuteNonQuery(text2, dbparameter);
        }

        private static void PostCredDomain(ref JsReturnObject jsonReturnObject)
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext current = HttpContext.Current;
            try
            {
                string text = current.Request["value"];
                string text2 = current.Request["originalvalue"];
                string text3 = "UPDATE tsysDomainCredentials SET DomainName=@p2 WHERE DomainName=@p1";
                var dbparameter = new[]
                {
                    Database.NewDBParameter("@p1", text2),
                    Database.NewDBParameter("@p2", text)
                };
                Database.ExecuteNonQuery(text3, dbparameter);
                jsonReturnObject.AddedRows.Add(new string[] { text });
                page.Response.Write(jsonReturnObject.GetJson());
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(ex, "");
                }
                jsonReturnObject.Error = true;
                jsonReturnObject.Emsg = ex.Message;
                page.Response.Write(jsonReturnObject.GetJson());
            }
        }

        private static void Newcred(ref JsReturnObject jsonreturnObject)
        {
            HttpContext current = HttpContext.Current;
            try
            {
                CredentialCipher credentialEncryption = ((CredentialEncryption)current.Application["CredentialEncryption"]).GetCredentialEncryption();
                int? num = ((CredentialEncryption)current.Application["CredentialEncryption"]).credentialEncryptionHash;
                string text = current.Request["login"] ?? "SNMP Community String";
                text = text.Trim();
                string text2 = current.Request["name"];
                string text3 = current.Request["password"];
                object obj = DBNull.Value;
                int num2 = int.Parse(current.Request["type"]);
                int num3 = 0;
                if (text3 == "")
                {
                    num3 = 1;
                }
                int num4 = 0;
                string sshCredential = "";
                string text4 = "SNMP(v1/v2)";
                if (num2 == 5)
                {
                    switch (current.Request["authtype"])
                    {
                        case "1":
                            num4++;
                            break;
                        case "2":
                            num4 += 2;
                            break;
                    }
                    switch (current.Request["privacytype"])
                    {
                        case "1":
                            num4 += 16;
                            break;
                        case "2":
                            num4 += 32;
                            break;
                        case "3":
                            num4 += 48;
                            break;
                        case "4":
                            num4 += 64;
                            break;
                        case "5":
                            num4 += 80;
                            break;
                        case "6":
                            num4 += 96;
                            break;
                    }
                    text4 = "SNMP(v3)";
                }
                if (num2 == 2)
                {
                    int num5 = (current.Request["usesnmp1"] == null) ? 0 : ((current.Request["usesnmp1"] == "on") ? 1 : 0);
                    int num6 = (current.Request["usesnmp2"] == null) ? 0 : ((current.Request["usesnmp2"] == "on") ? 1 : 0);
                    if (num5 == 1 && num6 == 0)
                    {
                        num4 = 1;
                        text4 = "SNMP(v1)";
                    }
                    else if (num5 == 0 && num6 == 1)
                    {
                        num4 = 2;
                        text4 = "SNMP(v2)";
                    }
                }
                if (num2 == 1 && text3 != "*****")
                {
                    text4 = "Windows";
                    string text5 = "";
                    UserValidator.CredentialStatus credentialStatus = UserValidator.ValidateCredentials(text, text3, ref text5);
                    text = text5;
                    if (credentialStatus == UserValidator.CredentialStatus.LoginFailure)
                    {
                        throw new CustomException("Password or username are incorrect...");
                    }
                }
                if (num2 == 5)
                {
                    obj = current.Request["password2"];
                    if (current.Request["authtype"] != "0" && Encoding.UTF8.GetBytes(text3).Length < 8)
                    {
                        throw new CustomException("Password must be at least 8 bytes");
                    }
                    if (current.Request["privacytype"] != "0" && Encoding.UTF8.GetBytes((string)obj).Length < 8)
                    {
                        throw new CustomException("Encryption key must be at least 8 bytes");
                    }
                    if (obj.ToString() != "")
                    {
                        obj = credentialEncryption.Encrypt(obj.ToString());
                    }
                }
                if (num2 == 3)
                {
                    text4 = "SSH";
                }
                if (num2 == 4)
                {
                    text4 = "VMware";
                }
                if (num2 == 6)
                {
                    text4 = "SSHCertificate";
                    sshCredential = current.Request["sshKey"].Trim();
                    if (sshCredential != "")
                    {
                        if (sshCredential.Length > 15)
                        {
                            sshCredential = sshCredential.TrimEnd(new char[0]);
                            sshCredential = sshCredential.TrimStart(new char[0]);
                            if (sshCredential.Substring(0, 5) != "-----" || sshCredential.Substring(sshCredential.Length - 5, 5) != "-----")
                            {
                                throw new CustomException("The ssh private key has the wrong format.");
                            }
                            sshCredential = credentialEncryption.Encrypt(sshCredential);
                        }
                        else
                        {
                            throw new CustomException("The ssh private key is too short to have the right format.");
                        }
                    }
                }
                string text6 = "INSERT INTO tsyscredentials(Username, Credname, Blank,CredType,Flags,Password2,SSHKey,KeyHash) VALUES(@login,@name,@blank,@type,@flags,@pw2,@sshCredential,@hash) ";
                if (text3 != "*****")
                {
                    text6 = "INSERT INTO tsyscredentials(Username, Credname, Blank, Password,CredType,Flags,Password2,SSHKey,KeyHash) VALUES(@login,@name,@blank, @password,@type,@flags,@pw2,@sshCredential,@hash) ";
                }
                if (text3 != "")
                {
                    text3 = credentialEncryption.Encrypt(text3);
                }
                var dbparameter = new[]
                {
                    Database.NewDBParameter("@login", text),
                    Database.NewDBParameter("@name", text2),
                    Database.NewDBParameter("@password", text3),
                    Database.NewDBParameter("@blank", num3),
                    Database.NewDBParameter("@type", num2),
                    Database.NewDBParameter("@flags", num4),
                    Database.NewDBParameter("@pw2", obj),
                    Database.NewDBParameter("@sshCredential", sshCredential),
                    Database.NewDBParameter("@hash", num.HasValue ? ((object)num) : DBNull.Value)
                };
                Database.ExecuteInsert(text6, out int num7, dbparameter);
                jsonreturnObject.AddedRows.Add(new[]
                {
                    num7.ToString(),
                    text4,
                    text2,
                    text
                });
                AuditLog.Add(2, "Added credential: '" + text2 + "'(Credentials)", User.Current());
            }
            catch (SqlException ex)
            {
                jsonreturnObject.Error = true;
                if (ex.Errors[0].Number == 2601 || ex.Errors[0].Number == 2627)
                {
                    jsonreturnObject.Emsg = "This Credential name already exists! \n Please enter a unique credential name.";
                }
                else
                {
                    jsonreturnObject.Emsg = ex.ErrorCode + ": " + ex.Message;
                }
            }
            catch (SqlCeException ex2)
            {
                jsonreturnObject.Error = true;
                if (ex2.Errors[0].NativeError == 25016)
                {
                    jsonreturnObject.Emsg = "This Credential name already exists! \n Please enter a unique credential name.";
                }
                else
                {
                    jsonreturnObject.Emsg = ex2.ErrorCode + ": " + ex2.Message;
                }
            }
            catch (Exception ex3)
            {
                if (ex3.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(ex3, "");
                }
                jsonreturnObject.Error = true;
                jsonreturnObject.Emsg = ex3.Message;
            }
        }

        private static void DelCred()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext current = HttpContext.Current;
            var jsreturnObject = new JsReturnObject();
            try
            {
                int num = int.Parse(current.Request["id"]);
                string cmdText = "Select credname from tsyscredentials WHERE CredID=@id";
                var dbparameter = new[]
                {
                    Database.NewDBParameter("@id", num)
                };
                var text = (string)Database.ExecuteScalar(cmdText, dbparameter);
                string cmdText2 = "DELETE FROM tsyscredentials WHERE CredID=@id";
                var dbparameter2 = new[]
                {
                    Database.NewDBParameter("@id", num)
                };
                Database.ExecuteNonQuery(cmdText2, dbparameter2);
                AuditLog.Add(3, "Deleted credential: '" + text + "'(Credentials)", User.Current());
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(ex, "");
                }
                jsreturnObject.Error = true;
                jsreturnObject.Emsg = ex.Message;
            }
            page.Response.Write(jsreturnObject.GetJson());
        }

        private static void AlterCred(ref JsReturnObject jsonReturnObject)
        {
            HttpContext current = HttpContext.Current;
            int num = int.Parse(current.Request.QueryString["id"]);
            string text = current.Request["login"] ?? "SNMP Community String";
            text = text.Trim();
            string text2 = current.Request["name"];
            string text3 = current.Request["password"];
            string text4 = "";
            string text5 = current.Request["credtype"];
            string sshCredential = "";
            int num2 = 0;
            string text6 = "SNMP(v1/v2)";
            bool flag = false;
            bool flag2 = false;
            CredentialCipher credentialEncryption = ((CredentialEncryption)current.Application["CredentialEncryption"]).GetCredentialEncryption();
            int? num3 = ((CredentialEncryption)current.Application["CredentialEncryption"]).credentialEncryptionHash;
            string sqlString = "UPDATE tsyscredentials SET Username=@login, Credname=@name, KeyHash=@hash ";
            if (text3 != "*****")
            {
                sqlString += ", Password=@password ";
            }
            if (text3 == "")
            {
                sqlString += ", Blank=1 ";
            }
            if (text3 != "*****")
            {
                flag = true;
            }
            if (text5 == "6")
            {
                sshCredential = current.Request["SSHKey"].Trim();
                if (sshCredential != "*****")
                {
                    if (sshCredential.Substring(0, 5) != "-----" || sshCredential.Substring(sshCredential.Length - 5, 5) != "-----")
                    {
                        throw new CustomException("The ssh private key has the wrong format.");
                    }
                    sshCredential = credentialEncryption.Encrypt(sshCredential);
                    sqlString += ", SSHKey=@SSHKey";
                }
                text6 = "SSHCertificate";
            }
            if (text4 != "*****" || text5 != "5")
            {
                flag2 = true;
            }
            if (text5 == "5")
            {
                sqlString += ", Flags=@flags ";
                text4 = current.Request["password2"];
                if (current.Request["authtype"] != "0" && Encoding.UTF8.GetBytes(text3).Length < 8 && text3 != "*****")
                {
                    throw new CustomException("Password must be at least 8 bytes");
                }
                if (current.Request["privacytype"] != "0" && Encoding.UTF8.GetBytes(text4).Length < 8 && text4 != "*****")
                {
                    throw new CustomException("Encryption key must be at least 8 bytes");
                }
                if (text4 != "*****")
                {
                    sqlString += ", Password2=@pw2 ";
                }
                if (text4 != "")
                {
                    text4 = credentialEncryption.Encrypt(text4);
                }
                num2 += int.Parse(current.Request["authtype"]) + int.Parse(current.Request["privacytype"]) * 16;
                text6 = "SNMP(v3)";
            }
            else if (text5 == "2")
            {
                sqlString += ", Flags=@flags ";
                int num4 = (current.Request["usesnmp1"] == null) ? 0 : ((current.Request["usesnmp1"] == "on") ? 1 : 0);
                int num5 = (current.Request["usesnmp2"] == null) ? 0 : ((current.Request["usesnmp2"] == "on") ? 1 : 0);
                if (num4 == 1 && num5 == 0)
                {
                    num2 = 1;
                    text6 = "SNMP(v1)";
                }
                else if (num4 == 0 && num5 == 1)
                {
                    num2 = 2;
                    text6 = "SNMP(v2)";
                }
            }
            else if (text5 == "1")
            {
                if (text3 != "*****")
                {
                    string text7 = "";
                    UserValidator.CredentialStatus credentialStatus = UserValidator.ValidateCredentials(text, text3, ref text7);
                    text = text7;
                    if (credentialStatus == UserValidator.CredentialStatus.LoginFailure)
                    {
                        throw new CustomException("Password is not correct for this username.");
                    }
                }
                else
                {
                    string[] array = text.Split("@".ToCharArray());
                    string[] array2 = text.Split("\\".ToCharArray());
                    if (array2.Length < 2 && array.Length < 2)
                    {
                        text = ".\\" + text;
                    }
                }
                text6 = "Windows";
            }
            if (text5 == "3")
            {
                text6 = "SSH";
            }
            if (text5 == "4")
            {
                text6 = "VMware";
            }
            sqlString += " WHERE CredID=@id";
            if (text3 != "")
            {
                text3 = credentialEncryption.Encrypt(text3);
            }
            var dbparameter = new[]
            {
                Database.NewDBParameter("@id", num),
                Database.NewDBParameter("@login", text),
                Database.NewDBParameter("@name", text2),
                Database.NewDBParameter("@password", text3),
                Database.NewDBParameter("@flags", num2),
                Database.NewDBParameter("@pw2", text4),
                Database.NewDBParameter("@SSHKey", sshCredential),
                Database.NewDBParameter("@hash", num3.HasValue ? ((object)num3) : DBNull.Value)
            };
            Database.ExecuteNonQuery(sqlString, dbparameter);
            jsonReturnObject.AddedRows.Add(new[]
            {
                text2,
                text,
                (flag && flag2) ? "1" : "0",
                text6
            });
            AuditLog.Add(1, "Altered credential: '" + text2 + "'. (Credentials)", User.Current());
        }

        private static void AlterGlobal(ref JsReturnObject jsonReturnObject)
        {
            HttpContext current = HttpContext.Current;
            string login = current.Request.Form["login"];
            string validatedLogin = login;
            string password = current.Request.Form["password1"];
            bool flag = false;
            CredentialCipher credentialEncryption = ((CredentialEncryption)current.Application["CredentialEncryption"]).GetCredentialEncryption();
            int? num = ((CredentialEncryption)current.Application["CredentialEncryption"]).credentialEncryptionHash;
            string sqlString = "";
            string text = "";
            string text2;
            if ((text2 = current.Request.QueryString["id"].ToLower()) != null)
            {
                switch (text2)
                {
                    case "windows":
                        sqlString = "UPDATE TsysCredentials SET Username = @p1";
                        if (password != "*****")
                        {
                            sqlString += ", Password = @p2, KeyHash=@hash";
                            flag = true;
                            UserValidator.CredentialStatus credentialStatus = UserValidator.ValidateCredentials(login, current.Request.Form["password1"], ref validatedLogin);
                            login = validatedLogin;
                            if (credentialStatus == UserValidator.CredentialStatus.LoginFailure)
                            {
                                throw new CustomException("Password is not correct for this username.");
                            }
                        }
                        else
                        {
                            string[] array = login.Split("@".ToCharArray());
                            string[] array2 = login.Split("\\".ToCharArray());
                            if (array2.Length < 2 && array.Length < 2)
                            {
                                DataRow dataRow = Database.ExecuteDataset("select username from tsyscredentials where globalkey=1 and credtype=1", new IDbDataParameter[0]).Rows[0];
                                login = dataRow["username"].ToString();
                            }
                        }
                        string[] array3 = login.Split("@".ToCharArray());
                        string[] array4 = login.Split("\\".ToCharArray());
                        if (array4.Length < 2 && array3.Length < 2)
                        {
                            DataRow dataRow2 = Database.ExecuteDataset("select username from tsyscredentials where globalkey=1 and credtype=1", new IDbDataParameter[0]).Rows[0];
                            login = dataRow2["username"].ToString();
                        }
                        text = "1";
                        break;
                    case "snmp":
                        sqlString = "select * from TsysConfig";
                        text = "2";
                        if (password != "*****")
                        {
                            sqlString = "UPDATE TsysCredentials SET Password=@p2, KeyHash=@hash ";
                            flag = true;
                        }
                        break;
                    case "ssh":
                        sqlString = "UPDATE TsysCredentials SET Username=@p1, KeyHash=@hash ";
                        text = "3";
                        if (password != "*****")
                        {
                            sqlString += ", Password = @p2 ";
                            flag = true;
                        }
                        break;
                    case "vmware":
                        sqlString = "UPDATE TsysCredentials SET Username = @p1, KeyHash=@hash";
                        text = "4";
                        if (password != "*****")
                        {
                            sqlString += ", Password = @p2 ";
                            flag = true;
                        }
                        break;
                }
            }
            if (current.Request.Form["password1"] != "")
            {
                password = credentialEncryption.Encrypt(password);
            }
            sqlString += " WHERE CredType=@p3 and GlobalKey = 1";
            var dbparameter = new[]
            {
                Database.NewDBParameter("@p1", login),
                Database.NewDBParameter("@p2", password),
                Database.NewDBParameter("@p3", text),
                Database.NewDBParameter("@hash", num.HasValue ? ((object)num) : DBNull.Value)
            };
            Database.ExecuteNonQuery(sqlString, dbparameter);
            jsonReturnObject.AddedRows.Add(new[]
            {
                login,
                flag ? "1" : "0"
            });
            AuditLog.Add(1, "Altered global credential. (Credentials)", User.Current());
        }

        private static void EditglobalJS()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext current = HttpContext.Current;
            ((HtmlInputText)page.FindControl("login")).Value = current.Server.UrlDecode(current.Request.QueryString["logins"]);
            if (current.Request.QueryString["id"] == "SNMP")
            {
                page.FindControl("lblLogin").Visible = false;
                ((HtmlInputText)page.FindControl("login")).Style.Add(HtmlTextWriterStyle.Display, "none");
                ((HtmlInputText)page.FindControl("login")).Value = "Community";
                ((HtmlGenericControl)page.FindControl("lblPassword")).InnerText = "Community:";
            }
        }

        public static string GetType(object type)
        {
            string text = type.ToString();
            if (text != null)
            {
                if (text == "1")
                {
                    return "Windows";
                }
                if (text == "2")
                {
                    return "SNMP(v1/v2)";
                }
                if (text == "3")
                {
                    return "SSH";
                }
                if (text == "4")
                {
                    return "VMware";
                }
                if (text == "5")
                {
                    return "SNMP(v3)";
                }
                if (text == "6")
                {
                    return "SSH  Certificate";
                }
            }
            return "<span style='color: rgb(255, 0, 0);'>error</span>";
        }

        public static DataTable SelectLoad(object sender, EventArgs e)
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext current = HttpContext.Current;
            string text = current.Request.QueryString["type"];
            string text2 = current.Request["mtype"];
            var jsreturnObject = new JsReturnObject();
            var dataTable = new DataTable();
            if (!page.IsPostBack)
            {
                if (text == "uniquewin" || (text == "mapping" && text2 == "windows"))
                {
                    dataTable = Database.ExecuteDataset("SELECT Username,CredID,Credname,Credtype FROM tsysCredentials WHERE Credtype=1 AND GlobalKey = 0");
                }
                else if (current.Request.QueryString["new"] != "1" && (text == "Windows" || (text == "mapping" && text2 == "dom")))
                {
                    dataTable = Database.ExecuteDataset("SELECT Username,CredID,Credname,Credtype FROM tsysCredentials WHERE Credtype=1 AND CredID NOT IN (SELECT CredID FROM tsysDomainCredentials WHERE DomainName=@p1) AND GlobalKey = 0", new IDbDataParameter[]
                    {
                        Database.NewDBParameter("@p1", current.Request.QueryString["id"])
                    });
                }
                else if (current.Request.QueryString["new"] != "1" && (text == "iprange" || (text == "mapping" && text2.Replace(" ", "") == "ipr")))
                {
                    dataTable = Database.ExecuteDataset("SELECT Username,CredID,Credname,Credtype FROM tsysCredentials WHERE CredID NOT IN (SELECT CredID FROM tsysIPRangeCredentials WHERE IPrangeID = @id) AND GlobalKey = 0", new IDbDataParameter[]
                    {
                        Database.NewDBParameter("@id", current.Request.QueryString["id"])
                    });
                }
                else if (current.Request.QueryString["new"] != "1")
                {
                    dataTable = Database.ExecuteDataset("SELECT Username,CredID,Credname,Credtype FROM tsysCredentials WHERE CredID NOT IN (SELECT CredID FROM tsysuniqueipcredentials WHERE IPAddress=@p1) AND GlobalKey = 0", new IDbDataParameter[]
                    {
                        Database.NewDBParameter("@p1", current.Request.QueryString["id"])
                    });
                }
                else if (current.Request.QueryString["type"] == "Windows" && current.Request.QueryString["new"] == "1")
                {
                    dataTable = Database.ExecuteDataset("SELECT Username,CredID,Credname,Credtype FROM tsysCredentials WHERE Credtype=1 AND GlobalKey = 0");
                }
                else if (current.Request.QueryString["type"] != "Windows" && current.Request.QueryString["new"] == "1")
                {
                    dataTable = Database.ExecuteDataset("SELECT Username,CredID,Credname,Credtype FROM tsysCredentials WHERE GlobalKey = 0");
                }
            }
            else if (!string.IsNullOrEmpty(current.Request["password"]) && !string.IsNullOrEmpty(current.Request["name"]))
            {
                Newcredgrid(ref jsreturnObject);
                Database.ExecuteDataset("UPDATE tsysupdate SET Credentials=getdate() WHERE Config=1");
                page.Response.Write(jsreturnObject.GetJson());
            }
            else
            {
                try
                {
                    var jvaremSerializer = new JavaScriptSerializer();
                    var array = (Array)jvaremSerializer.Deserialize(current.Request["selected"], typeof(object[]));
                    string text3 = current.Request.QueryString["id"];
                    int num = 500;
                    if (current.Request["new"] == "1")
                    {
                        text3 = current.Request["newID"];
                    }
                    int num2 = (current.Request["isworkgroup"] == "False") ? 0 : 1;
                    if (text == "uniquewin" || (text == "mapping" && text2 == "windows"))
                    {
                        string cmdText = "DELETE FROM tsysUniqueWindowsCredentials WHERE LOWER(AssetUnique)=LOWER(@p1)";
                        var dbparameter = new[]
                        {
                            Database.NewDBParameter("@p1", text3)
                        };
                        Database.ExecuteNonQuery(cmdText, dbparameter);
                    }
                    else
                    {
                        if (text == "Windows" || (text == "mapping" && text2 == "dom"))
                        {
                            string cmdText2 = "SELECT DomainName FROM tsysDomainCredentials WHERE LOWER(DomainName) = LOWER(@p1)";
                            var dbparameter2 = new[]
                            {
                                Database.NewDBParameter("@p1", text3)
                            };
                            var dataTable2 = Database.ExecuteDataset(cmdText2, dbparameter2);
                            if (dataTable2.Rows.Count > 0)
                            {
                                text3 = dataTable2.Rows[0][0].ToString();
                            }
                        }
                    }
                    foreach (string text4 in array)
                    {
                        int num3 = int.Parse(text4);
                        if (text == "Windows" || (text == "mapping" && text2 == "dom"))
                        {
                            string cmdText3 = "INSERT INTO tsysDomainCredentials(DomainName, CredID, Priority, IsWorkgroup) values(@p1,@p2,@p3,@p4)";
                            var dbparameter3 = new[]
                            {
                                Database.NewDBParameter("@p1", text3),
                                Database.NewDBParameter("@p2", num3),
                                Database.NewDBParameter("@p3", num++),
                                Database.NewDBParameter("@p4", num2)
                            };
                            Database.ExecuteNonQuery(cmdText3, dbparameter3);
                        }
                        else
                        {
                            if (text == "iprange" || (text == "mapping" && text2 == "ipr"))
                            {
                                string cmdText4 = "INSERT INTO tsysIPRangeCredentials(IprangeID, CredID, Priority) values(@p1,@p2,@p3)";
                                var dbparameter4 = new[]
                                {
                                    Database.NewDBParameter("@p1", current.Request["iprangeselect"] ?? text3),
                                    Database.NewDBParameter("@p2", num3),
                                    Database.NewDBParameter("@p3", num++)
                                };
                                Database.ExecuteNonQuery(cmdText4, dbparameter4);
                            }
                            else
                            {
                                if (text == "uniquewin" || (text == "mapping" && text2 == "windows"))
                                {
                                    string cmdText5 = "INSERT INTO tsysUniqueWindowsCredentials(AssetUnique, CredID) values(@p1,@p2)";
                                    var dbparameter5 = new[]
                                    {
                                        Database.NewDBParameter("@p1", text3),
                                        Database.NewDBParameter("@p2", num3)
                                    };
                                    Database.ExecuteNonQuery(cmdText5, dbparameter5);
                                }
                                else
                                {
                                    string cmdText6 = "INSERT INTO tsysUniqueIPCredentials(IpAddress, CredID, Priority) values(@p1,@p2,@p3)";
                                    var dbparameter6 = new[]
                                    {
                                        Database.NewDBParameter("@p1", text3),
                                        Database.NewDBParameter("@p2", num3),
                                        Database.NewDBParameter("@p3", num++)
                                    };
                                    Database.ExecuteNonQuery(cmdText6, dbparameter6);
                                }
                            }
                        }
                        string cmdText7 = "SELECT Credname,CredType FROM tsysCredentials WHERE CredID=@p1";
                        var dbparameter7 = new[]
                        {
                            Database.NewDBParameter("@p1", num3)
                        };
                        var dataTable3 = Database.ExecuteDataset(cmdText7, dbparameter7);
                        if (text == "mapping")
                        {
                            string text5 = "IP Address";
                            switch (text2)
                            {
                                case "windows":
                                    text5 = "Windows Computer";
                                    break;
                                case "ipr":
                                    text5 = "IP Range";
                                    break;
                                case "dom":
                                    text5 = "Workgroup or Domain";
                                    break;
                            }
                            jsreturnObject.AddedRows.Add(new[]
                            {
                                num3.ToString(),
                                GetType(dataTable3.Rows[0]["CredType"].ToString()),
                                dataTable3.Rows[0]["Credname"].ToString(),
                                text3,
                                text5,
                                (text2 == "ipr") ? current.Request["iprangetext"] : text3
                            });
                            AuditLog.Add(2, "Added new mapping with name '" + current.Request["newid"] + "'. (Credential mapping)", User.Current());
                        }
                        else
                        {
                            jsreturnObject.AddedRows.Add(new[]
                            {
                                num3.ToString(),
                                GetType(dataTable3.Rows[0]["CredType"].ToString()),
                                dataTable3.Rows[0]["Credname"].ToString(),
                                text3
                            });
                        }
                    }
                    Database.ExecuteDataset("UPDATE tsysupdate SET Credentials=getdate() WHERE Config=1");
                    page.Response.Write(jsreturnObject.GetJson());
                }
                catch (SqlException ex)
                {
                    string text6 = "";
                    if (current.Request["type"] == "uniquewin" || (text == "mapping" && text2 == "windows"))
                    {
                        text6 = "Computer netbios name";
                    }
                    else
                    {
                        if (current.Request["type"] == "Windows" || (text == "mapping" && text2.Replace("\\", "") == "dom"))
                        {
                            text6 = "Domain/Workgroup";
                        }
                        else
                        {
                            if (text == "iprange" || (text == "mapping" && text2.Replace(" ", "") == "ipr"))
                            {
                                text6 = "IP range + credential";
                            }
                            else
                            {
                                text6 = "IP address + credential";
                            }
                        }
                    }
                    jsreturnObject.Error = true;
                    if (ex.ErrorCode == -2146232060)
                    {
                        jsreturnObject.Emsg = "This " + text6 + " already exists! \n Please enter a unique " + text6 + ".";
                    }
                    else
                    {
                        jsreturnObject.Emsg = ex.ErrorCode + ": " + ex.Message;
                    }
                    page.Response.Write(jsreturnObject.GetJson());
                }
                catch (SqlCeException ex2)
                {
                    string text7 = "";
                    if (current.Request["type"] == "uniquewin" || (text == "mapping" && text2 == "windows"))
                    {
                        text7 = "Computer netbios name";
                    }
                    else
                    {
                        if (current.Request["type"] == "Windows" || (text == "mapping" && text2.Replace("\\", "") == "dom"))
                        {
                            text7 = "Domain/Workgroup";
                        }
                        else
                        {
                            if (text == "iprange" || (text == "mapping" && text2.Replace(" ", "") == "ipr"))
                            {
                                text7 = "IP range + credential";
                            }
                            else
                            {
                                text7 = "IP address + credential";
                            }
                        }
                    }
                    jsreturnObject.Error = true;
                    if (ex2.ErrorCode == -2147467259)
                    {
                        jsreturnObject.Emsg = "This " + text7 + " already exists! \n Please enter a unique " + text7 + ".";
                    }
                    else
                    {
                        jsreturnObject.Emsg = ex2.ErrorCode + ": " + ex2.Message;
                    }
                    page.Response.Write(jsreturnObject.GetJson());
                }
                catch (Exception ex3)
                {
                    if (ex3.GetType() != typeof(CustomException))
                    {
                        ErrorLogging.LogToFile(ex3, "");
                    }
                    jsreturnObject.Error = true;
                    jsreturnObject.Emsg = ex3.Message;
                    page.Response.Write(jsreturnObject.GetJson());
                }
            }
            return dataTable;
        }

        private static void Newcredgrid(ref JsReturnObject jsonReturnObject)
        {
            HttpContext current = HttpContext.Current;
            try
            {
                CredentialCipher credentialEncryption = ((CredentialEncryption)current.Application["CredentialEncryption"]).GetCredentialEncryption();
                int? num = ((CredentialEncryption)current.Application["CredentialEncryption"]).credentialEncryptionHash;
                string userName = current.Request["login"] ?? "SNMP Community String";
                string cName = current.Request["name"];
                string text = current.Request["password"];
                string password3 = "";
                int num2 = 1;
                if (current.Request.Form["type"] != null)
                {
                    num2 = int.Parse(current.Request.Form["type"]);
                }
                int num3 = 0;
                if (text == "")
                {
                    num3 = 1;
                }

                string sqlInsertCommand = "INSERT INTO tsyscredentials(Username, Credname, Blank,CredType) VALUES(@login,@name,@blank,@type) ";
                if (text != "*****")
                {
                    sqlInsertCommand = "INSERT INTO tsyscredentials(Username, Credname, Blank, Password,CredType,KeyHash) VALUES(@login,@name,@blank, @password,@type,@hash) ";
                }
                if (text != "")
                {
                    text = credentialEncryption.Encrypt(text);
                }
                var dbparameter = new[]
                {
                    Database.NewDBParameter("@login", userName),
                    Database.NewDBParameter("@name", cName),
                    Database.NewDBParameter("@password", text),
                    Database.NewDBParameter("@blank", num3),
                    Database.NewDBParameter("@type", num2),
                    Database.NewDBParameter("@hash", num.HasValue ? ((object)num) : DBNull.Value)
                };
                Database.ExecuteInsert(sqlInsertCommand, out int num4, dbparameter);

                password3 = "";
                if (current.Request["type"] == "Windows")
                {
                    password3 = (current.Request["id"] ?? current.Request["newID"]);
                    string cmdText = "INSERT INTO tsysDomainCredentials(DomainName, CredID, Priority, IsWorkgroup) values(@p1,@p2,@p3,@p4)";
                    var dbparameter2 = new[]
                    {
                        Database.NewDBParameter("@p1", password3),
                        Database.NewDBParameter("@p2", num4),
                        Database.NewDBParameter("@p3", 500),
                        Database.NewDBParameter("@p4", 0)
                    };
                    Database.ExecuteNonQuery(cmdText, dbparameter2);
                }
                else if (current.Request["type"] == "All")
                {
                    password3 = (current.Request["id"] ?? current.Request["newID"]);
                    string cmdText2 = "INSERT INTO tsysuniqueipcredentials(IPAddress, CredID, Priority) values(@p1,@p2,@p3)";
                    var dbparameter3 = new[]
                    {
                        Database.NewDBParameter("@p1", password3),
                        Database.NewDBParameter("@p2", num4),
                        Database.NewDBParameter("@p3", 500)
                    };
                    Database.ExecuteNonQuery(cmdText2, dbparameter3);
                }
                else if (current.Request["type"] == "uniquewin")
                {
                    password3 = (current.Request["id"] ?? current.Request["newID"]);
                    string cmdText3 = "INSERT INTO tsysUniqueWindowsCredentials(AssetUnique, CredID) values(@p1,@p2)";
                    var dbparameter4 = new[]
                    {
                        Database.NewDBParameter("@p1", password3),
                        Database.NewDBParameter("@p2", num4)
                    };
                    Database.ExecuteNonQuery(cmdText3, dbparameter4);
                }
                jsonReturnObject.Emsg = "new credential";
                jsonReturnObject.AddedRows.Add(new[]
                {
                    num4.ToString(),
                    GetType(num2),
                    cName,
                    userName,
                    password3
                });
            }
            catch (SqlException ex)
            {
                string text2 = "";
                if (current.Request["type"] == "Windows")
                {
                    text2 = "Domain/Workgroup";
                }
                else
                {
                    text2 = "IP address";
                }
                jsonReturnObject.Error = true;
                if (ex.Errors[0].Number == 2601 || ex.Errors[0].Number == 2627)
                {
                    jsonReturnObject.Emsg = "This " + text2 + " already exists! \n Please enter a unique " + text2 + ".";
                }
                else
                {
                    jsonReturnObject.Emsg = ex.ErrorCode + ": " + ex.Message;
                }
            }
            catch (SqlCeException ex2)
            {
                string text3 = "";
                if (current.Request["type"] == "Windows")
                {
                    text3 = "Domain/Workgroup";
                }
                else
                {
                    text3 = "IP address";
                }
                jsonReturnObject.Error = true;
                if (ex2.Errors[0].NativeError == 25016)
                {
                    jsonReturnObject.Emsg = "This " + text3 + " already exists! \n Please enter a unique " + text3 + ".";
                }
                else
                {
                    jsonReturnObject.Emsg = ex2.ErrorCode + ": " + ex2.Message;
                }
            }
            catch (Exception ex3)
            {
                if (ex3.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(ex3, "");
                }
                jsonReturnObject.Error = true;
                jsonReturnObject.Emsg = ex3.Message;
            }
            Database.ExecuteDataset("UPDATE tsysupdate SET Credentials=getdate() WHERE Config=1");
        }

        private static void PostDelMapping()
        {
            HttpContext current = HttpContext.Current;
            string text = current.Request["id"];
            string text2 = current.Request["DomainName"];
            string text3;
            if ((text3 = current.Request["type"]) != null)
            {
                IDbDataParameter[] array;
                IDbDataParameter[] array2;
                IDbDataParameter[] array3;
                if (text3 == "Workgroup or Domain")
                {
                    string text4 = "DELETE FROM tsysDomainCredentials WHERE DomainName=@p1";
                    array = new[]
                    {
                        Database.NewDBParameter("@p1", text2)
                    };
                    Database.ExecuteNonQuery(text4, array);
                }
                else if (text3 == "IP Address")
                {
                    string text5 = "DELETE FROM tsysUniqueIPCredentials WHERE IPAddress=@id";
                    array2 = new[]
                    {
                        Database.NewDBParameter("@id", text2)
                    };
                    Database.ExecuteNonQuery(text5, array2);
                }
                else if (text3 == "IP Range")
                {
                    string text6 = "DELETE FROM tsysIPRangeCredentials WHERE IPrangeID = @id";
                    array3 = new[]
                    {
                        Database.NewDBParameter("@id", text)
                    };
                    Database.ExecuteNonQuery(text6, array3);
                }
                else if (text3 == "Windows Computer")
                {
                    string text7 = "DELETE FROM tsysUniqueWindowsCredentials WHERE  AssetUnique=@asun";
                    var dbparameter = new[]
                    {
                        Database.NewDBParameter("@asun", text2)
                    };
                    Database.ExecuteNonQuery(text7, dbparameter);
                }
            }
            AuditLog.Add(3, "Deleted mapping: '" + text + "'. (Credential mapping)", User.Current());
        }

        private static void ImportCredentials()
        {
            Page page = (Page)HttpContext.Current.Handler;
            FileUpload fileUpload = (FileUpload)page.FindControl("FileText");
            HttpContext current = HttpContext.Current;
            string text = "";
            var jsonReturnObject = new JsReturnObject();
            current.Response.Clear();
            CredentialCipher credentialEncryption = ((CredentialEncryption)current.Application["CredentialEncryption"]).GetCredentialEncryption();
            int? num = ((CredentialEncryption)current.Application["CredentialEncryption"]).credentialEncryptionHash;
            bool flag = false;
            if (fileUpload.PostedFile != null && fileUpload.PostedFile.ContentLength > 0)
            {
                string extension = Path.GetExtension(fileUpload.FileName).ToLower();
                try
                {
                    if (extension != ".csv")
                    {
                        text += "Only file extensions .csv are allowed.";
                        throw new CustomException(text);
                    }
                    using (Stream inputStream = fileUpload.PostedFile.InputStream)
                    {
                        int num2 = 0;
                        List<string[]> list = General.ParseCSV(inputStream, -1);
                        if (list.Count > 0)
                        {
                            foreach (string[] array in list)
                            {
                                var array2 = new string[6];
                                string text2 = "";
                                string text3 = "";
                                string password = "";
                                int num3 = 0;
                                int num4 = 0;
                                string text4 = "";
                                string sshCredential = "";
                                bool blank = false;
                                if ((array[0].ToLower() != "credential name" && array[1].ToLower() != "username" && array[2].ToLower() != "password") || (array[0].ToLower() != "" && array[1].ToLower() != "" && array[2].ToLower() != ""))
                                {
                                    if (array.Length > 3)
                                    {
                                        try
                                        {
                                            switch (array[3].ToLower())
                                            {
                                                case "windows":
                                                    num3 = 1;
                                                    break;
                                                case "snmp":
                                                    num3 = 2;
                                                    break;
                                                case "ssh":
                                                    num3 = 3;
                                                    break;
                                                case "vmware":
                                                    num3 = 4;
                                                    break;
                                                case "snmp(v3)":
                                                    num3 = 5;
                                                    break;
                                                case "ssh certificate":
                                                    num3 = 6;
                                                    break;
                                            }

                                            flag = false;
                                            if (num3 == 5)
                                            {
                                                switch (array[4].ToLower())
                                                {
                                                    case "md5":
                                                        num4++;
                                                        break;
                                                    case "sha1":
                                                        num4 += 2;
                                                        break;
                                                }

                                                switch (array[5].ToLower())
                                                {
                                                    case "none":
                                                        num4 += 16;
                                                        break;
                                                    case "des":
                                                        num4 += 32;
                                                        break;
                                                    case "aes128":
                                                        num4 += 48;
                                                        break;
                                                    case "aes192":
                                                        num4 += 64;
                                                        break;
                                                    case "aes256":
                                                        num4 += 80;
                                                        break;
                                                    case "tripledes":
                                                        num4 += 96;
                                                        break;
                                                }

                                                text4 = credentialEncryption.Encrypt(array[6]);
                                                if (num4 == 0)
                                                {
                                                    throw new CustomException("No flags, or an incorrect number of flags have been set");
                                                }
                                            }
                                            else
                                            {
                                                num4 = 0;
                                                text4 = "";
                                            }
                                            if (num3 == 6)
                                            {
                                                if (array[7] != "")
                                                {
                                                    sshCredential = credentialEncryption.Encrypt(array[7]);
                                                }
                                                else
                                                {
                                                    throw new CustomException("No SSHKey has been provided");
                                                }
                                            }
                                            else
                                            {
                                                if (array[2] == "")
                                                {
                                                    throw new CustomException("Password is missing");
                                                }
                                                blank = false;
                                                sshCredential = "";
                                            }
                                            text3 = array[0];
                                            text2 = array[1];
                                            if (array[2] != "")
                                            {
                                                password = credentialEncryption.Encrypt(array[2]);
                                                blank = false;
                                            }
                                            else
                                            {
                                                password = "";
                                                blank = true;
                                            }
                                            if (num3 == 0 || text3 == "" || (text2 == "" && num3 != 2))
                                            {
                                                throw new CustomException("Information is missing");
                                            }
                                            array2[0] = GetType(num3);
                                            array2[1] = text3;
                                            array2[2] = text2;
                                        }
                                        catch (Exception ex2)
                                        {
                                            flag = true;
                                            if (array[0].ToLower() != "credential name")
                                            {
                                                if (text == "")
                                                {
                                                    text += " Some of the rows in the csv could not be imported! Could be that the key has already been imported, or some information is missing.<br><br> Not Imported Credentials";
                                                }
                                                if (array[0] == "")
                                                {
                                                    text += "<br> Missing Name";
                                                }
                                                else
                                                {
                                                    text = text + "<br>" + HttpUtility.HtmlEncode(array[0]) + "    -     " + HttpUtility.HtmlEncode(ex2.Message);
                                                }
                                                jsonReturnObject.Emsg = text;
                                            }
                                        }
                                        if (!flag)
                                        {
                                            try
                                            {
                                                string cmdText = "INSERT INTO tsysCredentials(Credname,Username,Password,Credtype,Blank, Flags, Password2, SSHKey, KeyHash) VALUES(@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@hash)";
                                                var dbparameter = new[]
                                                {
                                                    Database.NewDBParameter("@p1", text3),
                                                    Database.NewDBParameter("@p2", text2),
                                                    Database.NewDBParameter("@p3", password),
                                                    Database.NewDBParameter("@p4", num3),
                                                    Database.NewDBParameter("@p5", blank),
                                                    Database.NewDBParameter("@p6", num4),
                                                    Database.NewDBParameter("@p7", text4),
                                                    Database.NewDBParameter("@p8", sshCredential),
                                                    Database.NewDBParameter("@hash", num.HasValue ? ((object)num) : DBNull.Value)
                                                };
                                                Database.ExecuteInsert(cmdText, out int lastId, dbparameter);
                                                array2[4] = lastId.ToString();
                                                jsonReturnObject.AddedRows.Add(array2);
                                                num2++;
                                            }
                                            catch (Exception ex3)
                                            {
                                                if (array[0].ToLower() != "credential name")
                                                {
                                                    if (text == "")
                                                    {
                                                        text += " Some of the rows in the csv could not be imported! Could be that the key has already been imported, or some information is missing.<br><br> Not Imported Credentials";
                                                    }
                                                    text = text + "<br>" + HttpUtility.HtmlEncode(array[0]) + "      " + HttpUtility.HtmlEncode(ex3.Message);
                                                    jsonReturnObject.Emsg = text;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            if (num2 == 0)
                            {
                                throw new Exception("There are no valid entries in this file, or the file does not have the correct format");
                            }
                        }
                    }
                    AuditLog.Add(1, "Imported credentials from file '" + fileUpload.FileName + "'. (Credentials)", User.Current());
                }
                catch
                {
                    jsonReturnObject.Error = true;
                    jsonReturnObject.Emsg = "Could not process this file. The file might not have the correct format or have no correct entries";
                }
            }
            else
            {
                jsonReturnObject.Error = true;
                jsonReturnObject.Emsg = "Filesize has to be between 0Mb and 50MB.";
            }
            current.Response.Write(jsonReturnObject.GetJson());
        }
    }
}
