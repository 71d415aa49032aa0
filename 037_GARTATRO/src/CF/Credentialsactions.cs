/*
 * Handles the credential administration page: it creates, edits, deletes and imports stored scan
 * credentials, edits the global credential of each type, and maps credentials to domains, single
 * IP addresses, IP ranges and Windows computers with a priority order. Load is the entry point. It
 * sends postbacks to JSON-returning create and edit handlers and plain requests to delete, rename
 * and priority handlers. SelectLoad serves and saves the credential picker lists. Every handler
 * reads HttpContext.Current, encrypts secrets with the cipher held in application state, and
 * answers with a JsReturnObject written as JSON. After a change, the tsysupdate Credentials
 * timestamp is refreshed.
 */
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
    /// <summary>
    /// Stateless: every member reads the current request, application state and page from
    /// HttpContext.Current, so each call must run on a request thread whose handler is a Page.
    /// </summary>
    public static class Credentialsactions
    {
        /// <summary>
        /// Page event handler. On a postback the action comes only from the query string. On a
        /// plain request it comes from Request["action"], which also searches form fields, cookies
        /// and server variables. Postback handlers fill the shared result object and Load writes it
        /// once at the end. importcredentials is the exception: it writes its own response.
        /// </summary>
        public static void Load(object sender, EventArgs e)
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext current = HttpContext.Current;
            // Passed by ref to the postback handlers, which add rows or set Error and Emsg on it;
            // Load then serializes this one object.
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
                            // Builds and writes its own result object, so nothing it reports ends
                            // up in jsReturnObject.
                            ImportCredentials();
                            break;
                        default:
                            // An unknown postback action reaches the generic catch below as a
                            // CustomException, so it is not written to the error log and its text
                            // is returned as Emsg.
                            throw new CustomException("Action not found");
                    }
                    // ImportCredentials has already cleared the response and written its JSON, so
                    // writing here would append a second object.
                    if (current.Request.QueryString["action"] != "confirmation" && current.Request.QueryString["action"] != "importcredentials")
                    {
                        page.Response.Write(jsReturnObject.GetJson());
                    }
                    // Reached only when the action returned without throwing; any exception jumps
                    // to a catch and skips the timestamp refresh.
                    Database.ExecuteDataset("UPDATE tsysupdate SET Credentials=getdate() WHERE Config=1");
                }
                catch (SqlException ex)
                {
                    // Adds one row holding a single space, so AddedRows is never empty in the
                    // error JSON.
                    jsReturnObject.AddedRows.Add(new string[] { " " });
                    jsReturnObject.Error = true;
                    // Only this exact ErrorCode gets the duplicate-name text; any other code is
                    // shown as code plus message.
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
                catch (SqlCeException sqlCeEx)
                {
                    // Same handling as the SqlException branch, for SQL Server Compact errors with
                    // their own code.
                    jsReturnObject.AddedRows.Add(new string[] { " " });
                    jsReturnObject.Error = true;
                    if (sqlCeEx.ErrorCode == -2147467259)
                    {
                        jsReturnObject.Emsg = "This credential name already exists! \n Please enter a unique credential name.";
                    }
                    else
                    {
                        jsReturnObject.Emsg = sqlCeEx.ErrorCode + ": " + sqlCeEx.Message;
                    }
                    page.Response.Write(jsReturnObject.GetJson());
                }
                catch (Exception ex)
                {
                    // The test compares exact types, so CustomException itself skips the error log
                    // but any subclass or other exception is logged before its message is
                    // returned.
                    if (ex.GetType() != typeof(CustomException))
                    {
                        ErrorLogging.LogToFile(ex, "");
                    }
                    jsReturnObject.Error = true;
                    jsReturnObject.Emsg = ex.Message;
                    page.Response.Write(jsReturnObject.GetJson());
                }
            }
            else
            {
                // Plain requests have no try block. Handlers that answer write their own JSON, and
                // an exception thrown here leaves Load unhandled.
                string action;
                if ((action = current.Request["action"]) != null)
                {
                    if (action == "editglobal")
                    {
                        EditglobalJS();
                    }
                    else if (action == "delcred")
                    {
                        DelCred();
                    }
                    else if (action == "domaincredentials")
                    {
                        // PostCredDomain and PostCredUnique write the JSON themselves, because
                        // Load writes nothing on this path.
                        PostCredDomain(ref jsReturnObject);
                    }
                    else if (action == "delDomain")
                    {
                        PostDelDomain();
                    }
                    else if (action == "CredDomainPrior")
                    {
                        PostCredDomainPriority();
                    }
                    else if (action == "DeleteAssignedCred")
                    {
                        PostDeleteAssignedCred();
                    }
                    else if (action == "uniqueiptable")
                    {
                        PostCredUnique(ref jsReturnObject);
                    }
                    else if (action == "delIP")
                    {
                        PostDeleteIP();
                    }
                    else if (action == "deluniwindowscred")
                    {
                        PostDelUniwindowsCred();
                    }
                    else if (action == "clearsshcred")
                    {
                        PostClearSsh();
                    }
                    else if (action == "clearvmwarecred")
                    {
                        PostClearVmware();
                    }
                    else if (action == "delMapping")
                    {
                        PostDelMapping();
                    }
                    else
                    {
                        // editcred, addcred and loadimportcredentials are accepted and do no work
                        // here, so the page renders normally; any other value throws.
                        if (action != "editcred" && action != "addcred" && action != "loadimportcredentials")
                        {
                            throw new CustomException("Action not found");
                        }
                    }
                }
                else
                {
                    // A request with no action value fails the same way as an unknown one.
                    throw new CustomException("Action not found");
                }
                // Runs for every accepted plain-request action, including the three that change
                // nothing.
                Database.ExecuteDataset("UPDATE tsysupdate SET Credentials=getdate() WHERE Config=1");
            }
        }

        /// <summary>
        /// Empties the username and password of the global VMware credential (Credtype 4, GlobalKey
        /// 1); the row itself is kept.
        /// </summary>
        private static void PostClearVmware()
        {
            Database.ExecuteNonQuery("UPDATE TsysCredentials SET Password='', Username='' Where Credtype = 4 and GlobalKey = 1");
        }

        /// <summary>
        /// Same as the VMware clear, for the global SSH credential (Credtype 3).
        /// </summary>
        private static void PostClearSsh()
        {
            Database.ExecuteNonQuery("UPDATE TsysCredentials SET Password='', Username='' Where Credtype = 3 and GlobalKey = 1");
        }

        /// <summary>
        /// Returns the columns the edit form needs, leaving out the password fields. SSHKey comes
        /// back as stored, which is encrypted when this class wrote it. An unknown id gives no
        /// rows.
        /// </summary>
        public static DataTable Loadcreddetails(int id)
        {
            string cmdText = "SELECT CredID,Credname,Username,Credtype,Blank,flags,SSHKey FROM tsysCredentials WHERE CredID=@id";
            var dbparameter = new IDbDataParameter[]
            {
                Database.NewDBParameter("@id", id)
            };
            return Database.ExecuteDataset(cmdText, dbparameter);
        }

        /// <summary>
        /// Removes one credential from one Windows computer mapping; AssetUnique and CredID must
        /// both match. A non-numeric CredID throws FormatException from int.Parse before any SQL
        /// runs.
        /// </summary>
        private static void PostDelUniwindowsCred()
        {
            HttpContext current = HttpContext.Current;
            int credId = int.Parse(current.Request["CredID"]);
            string assetUnique = current.Request["AssetUnique"];
            string cmdText = "DELETE FROM tsysUniqueWindowsCredentials WHERE  AssetUnique=@asun AND CredID=@cid";
            var dbparameter = new IDbDataParameter[]
            {
                Database.NewDBParameter("@asun", assetUnique),
                Database.NewDBParameter("@cid", credId)
            };
            Database.ExecuteNonQuery(cmdText, dbparameter);
        }

        /// <summary>
        /// Removes every credential mapped to one IP address. The address arrives in the DomainName
        /// field, the same field the domain delete uses.
        /// </summary>
        private static void PostDeleteIP()
        {
            HttpContext current = HttpContext.Current;
            string ipAddress = current.Request["DomainName"];
            string cmdText = "DELETE FROM tsysUniqueIPCredentials WHERE IPAddress=@id";
            var dbparameter = new[]
            {
                Database.NewDBParameter("@id", ipAddress)
            };
            Database.ExecuteNonQuery(cmdText, dbparameter);
        }

        /// <summary>
        /// Renames an IP address mapping in place. Every row with the old address gets the new one,
        /// so its credentials and priorities carry over. The new value is echoed back as the only
        /// added row.
        /// </summary>
        private static void PostCredUnique(ref JsReturnObject jsonReturnObject)
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext current = HttpContext.Current;
            string oldIpAddress = current.Request["originalvalue"];
            string newIpAddress = current.Request["value"];
            string cmdText = "UPDATE tsysUniqueIPCredentials SET IPAddress=@newid WHERE IPAddress=@id";
            var dbparameter = new IDbDataParameter[]
            {
                Database.NewDBParameter("@id", oldIpAddress),
                Database.NewDBParameter("@newid", newIpAddress)
            };
            Database.ExecuteNonQuery(cmdText, dbparameter);
            jsonReturnObject.AddedRows.Add(new string[] { newIpAddress });
            page.Response.Write(jsonReturnObject.GetJson());
        }

        /// <summary>
        /// Deletes one credential from one mapping. The table is picked from type after its spaces
        /// are removed: dom, ip, or ipr/iprange. Example: "ip r" becomes "ipr". Any other type
        /// deletes nothing but still writes the audit entry.
        /// </summary>
        private static void PostDeleteAssignedCred()
        {
            HttpContext current = HttpContext.Current;
            int credId = int.Parse(current.Request.QueryString["CredID"]);
            string mappingId = current.Request.QueryString["id"];
            // type must be present, because Replace on a missing value throws before the try.
            // CredID is parsed here too, outside the try.
            string mappingType = current.Request.QueryString["type"].Replace(" ", "");
            try
            {
                if (mappingType == "dom")
                {
                    string cmdText = "DELETE FROM tsysDomainCredentials WHERE DomainName=@p1 AND CredID=@p2";
                    var dbparameter = new[]
                    {
                        Database.NewDBParameter("@p1", mappingId),
                        Database.NewDBParameter("@p2", credId)
                    };
                    Database.ExecuteDataset(cmdText, dbparameter);
                }
                else if (mappingType == "ip")
                {
                    string cmdText = "DELETE FROM tsysUniqueIPCredentials WHERE IPAddress=@p1 AND CredID=@p2";
                    var dbparameter2 = new[]
                    {
                        Database.NewDBParameter("@p1", mappingId),
                        Database.NewDBParameter("@p2", credId)
                    };
                    Database.ExecuteDataset(cmdText, dbparameter2);
                }
                else if (mappingType == "ipr" || mappingType == "iprange")
                {
                    string cmdText = "DELETE FROM tsysIPRangeCredentials WHERE CredID=@p2 AND IPrangeID=@p1";
                    var dbparameter3 = new[]
                    {
                        Database.NewDBParameter("@p2", credId),
                        Database.NewDBParameter("@p1", mappingId)
                    };
                    Database.ExecuteNonQuery(cmdText, dbparameter3);
                }
                // The audit text names the mapping id, not the credential.
                AuditLog.Add(3, "Deleted assigned credential '" + mappingId + "'. (Credential mapping)", User.Current());
            }
            catch (Exception)
            {
                // Any failure inside the try, including the audit call, becomes this one generic
                // CustomException and the original message is dropped.
                throw new CustomException("Error while deleting Credential from database");
            }
        }

        /// <summary>
        /// Saves a new priority order. Each form field's first value is a CredID, and fields are
        /// numbered 1, 2, 3 in posted order, so the first posted credential gets priority 1. Query
        /// type picks the table (domain, All for single IP addresses, iprange). Query domain holds
        /// the domain name, IP address or range id.
        /// </summary>
        private static void PostCredDomainPriority()
        {
            HttpContext current = HttpContext.Current;
            Page page = (Page)HttpContext.Current.Handler;
            string mappingType = current.Request.QueryString["type"];
            int priority = 1;
            foreach (string formKey in current.Request.Form)
            {
                // Writes the current counter before each update, so three posted fields produce
                // the response body "123".
                page.Response.Write(priority);
                int credId = int.Parse(current.Request.Form.GetValues(formKey)[0]);
                try
                {
                    IDbDataParameter[] domainParameters;
                    IDbDataParameter[] ipParameters;
                    IDbDataParameter[] ipRangeParameters;
                    if (mappingType == "domain")
                    {
                        string cmdText = "UPDATE tsysDomainCredentials SET Priority=@p1 WHERE DomainName=@p2 AND CredID=@p3";
                        // Post-increment binds the current value and then advances it. The counter
                        // moves only when a branch runs, so with an unrecognized type every field
                        // prints 1 and nothing is updated.
                        domainParameters = new IDbDataParameter[]
                        {
                            Database.NewDBParameter("@p1", priority++),
                            Database.NewDBParameter("@p2", current.Request.QueryString["domain"]),
                            Database.NewDBParameter("@p3", credId)
                        };
                        Database.ExecuteDataset(cmdText, domainParameters);
                    }
                    else if (mappingType == "All")
                    {
                        string cmdText = "UPDATE tsysUniqueIPCredentials SET Priority=@p1 WHERE IpAddress=@p2 AND CredID=@p3";
                        ipParameters = new IDbDataParameter[]
                        {
                            Database.NewDBParameter("@p1", priority++),
                            Database.NewDBParameter("@p2", current.Request.QueryString["domain"]),
                            Database.NewDBParameter("@p3", credId)
                        };
                        Database.ExecuteDataset(cmdText, ipParameters);
                    }
                    else if (mappingType == "iprange")
                    {
                        string cmdText = "UPDATE tsysIPRangeCredentials SET Priority=@p1 WHERE IPrangeID=@p2 AND CredID=@p3";
                        ipRangeParameters = new IDbDataParameter[]
                        {
                            Database.NewDBParameter("@p1", priority++),
                            Database.NewDBParameter("@p2", current.Request.QueryString["domain"]),
                            Database.NewDBParameter("@p3", credId)
                        };
                        Database.ExecuteDataset(cmdText, ipRangeParameters);
                    }
                }
                catch (Exception)
                {
                    // A failed update ends the loop; fields processed earlier keep their new
                    // priorities.
                    throw new CustomException("Error while saving priority to database");
                }
            }
            // Refreshes the timestamp here, and Load refreshes it again after return.
            Database.ExecuteDataset("UPDATE tsysupdate SET Credentials=getdate() WHERE Config=1");
        }

        /// <summary>
        /// Removes all credential mappings of one domain or workgroup name.
        /// </summary>
        private static void PostDelDomain()
        {
            HttpContext current = HttpContext.Current;
            string domainName = current.Request["DomainName"];
            string cmdText = "DELETE FROM tsysDomainCredentials WHERE DomainName=@p1";
            var dbparameter = new[]
            {
                Database.NewDBParameter("@p1", domainName)
            };
            Database.ExecuteNonQuery(cmdText, dbparameter);
        }

        /// <summary>
        /// Renames a domain mapping for all its credentials and echoes the new name. Unlike most
        /// plain-request handlers, it catches its own errors, reports them as JSON, and logs all
        /// but CustomException.
        /// </summary>
        private static void PostCredDomain(ref JsReturnObject jsonReturnObject)
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext current = HttpContext.Current;
            try
            {
                string newDomainName = current.Request["value"];
                string oldDomainName = current.Request["originalvalue"];
                string cmdText = "UPDATE tsysDomainCredentials SET DomainName=@p2 WHERE DomainName=@p1";
                var dbparameter = new[]
                {
                    Database.NewDBParameter("@p1", oldDomainName),
                    Database.NewDBParameter("@p2", newDomainName)
                };
                Database.ExecuteNonQuery(cmdText, dbparameter);
                jsonReturnObject.AddedRows.Add(new string[] { newDomainName });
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

        /// <summary>
        /// Creates one credential from the add form. Type codes match GetType: 1 Windows, 2 SNMP
        /// v1/v2, 3 SSH, 4 VMware, 5 SNMP v3, 6 SSH certificate. Secrets are encrypted before the
        /// insert. The row [id, type name, name, login] goes back to the client. All errors are
        /// caught here and set on the result, so Load's catch blocks never see them.
        /// </summary>
        private static void Newcred(ref JsReturnObject jsonreturnObject)
        {
            HttpContext current = HttpContext.Current;
            try
            {
                // The cipher and the key hash both come from the application-wide
                // CredentialEncryption object. The hash is stored with every inserted row, or NULL
                // when it has no value.
                CredentialCipher credentialEncryption = ((CredentialEncryption)current.Application["CredentialEncryption"]).GetCredentialEncryption();
                int? keyHash = ((CredentialEncryption)current.Application["CredentialEncryption"]).credentialEncryptionHash;
                // Forms without a login field, such as SNMP, get the fixed text as Username;
                // trimming also cleans typed logins.
                string login = current.Request["login"] ?? "SNMP Community String";
                login = login.Trim();
                string credName = current.Request["name"];
                string password = current.Request["password"];
                object privacyKey = DBNull.Value;
                int credType = int.Parse(current.Request["type"]);
                int blank = 0;
                // Blank records an empty password. An empty password is also stored unencrypted,
                // because encryption below runs only on non-empty text.
                if (password == "")
                {
                    blank = 1;
                }
                int flags = 0;
                string sshCredential = "";
                string typeName = "SNMP(v1/v2)";
                // SNMP v3 flags: auth type 1 or 2 adds 1 or 2, and privacy type n adds n*16.
                // Example: authtype 2 with privacytype 3 gives 2 + 48 = 50. Values not listed add
                // nothing.
                if (credType == 5)
                {
                    switch (current.Request["authtype"])
                    {
                        case "1":
                            flags++;
                            break;
                        case "2":
                            flags += 2;
                            break;
                    }
                    switch (current.Request["privacytype"])
                    {
                        case "1":
                            flags += 16;
                            break;
                        case "2":
                            flags += 32;
                            break;
                        case "3":
                            flags += 48;
                            break;
                        case "4":
                            flags += 64;
                            break;
                        case "5":
                            flags += 80;
                            break;
                        case "6":
                            flags += 96;
                            break;
                    }
                    typeName = "SNMP(v3)";
                }
                if (credType == 2)
                {
                    // A checkbox counts only when posted as "on". Exactly one ticked box stores
                    // flags 1 (v1) or 2 (v2); both or neither leave flags 0 and the combined v1/v2
                    // name.
                    int useSnmp1 = (current.Request["usesnmp1"] == null) ? 0 : ((current.Request["usesnmp1"] == "on") ? 1 : 0);
                    int useSnmp2 = (current.Request["usesnmp2"] == null) ? 0 : ((current.Request["usesnmp2"] == "on") ? 1 : 0);
                    if (useSnmp1 == 1 && useSnmp2 == 0)
                    {
                        flags = 1;
                        typeName = "SNMP(v1)";
                    }
                    else if (useSnmp1 == 0 && useSnmp2 == 1)
                    {
                        flags = 2;
                        typeName = "SNMP(v2)";
                    }
                }
                // A Windows credential with a new password is checked by UserValidator, which also
                // returns the login to store in place of the typed one. Only LoginFailure aborts;
                // every other status is accepted.
                if (credType == 1 && password != "*****")
                {
                    typeName = "Windows";
                    string validatedLogin = "";
                    UserValidator.CredentialStatus credentialStatus = UserValidator.ValidateCredentials(login, password, ref validatedLogin);
                    login = validatedLogin;
                    if (credentialStatus == UserValidator.CredentialStatus.LoginFailure)
                    {
                        throw new CustomException("Password or username are incorrect...");
                    }
                }
                if (credType == 5)
                {
                    // password2 is the SNMP v3 privacy key. Lengths are counted in UTF-8 bytes, so
                    // four two-byte characters already pass the 8-byte minimum. A check applies
                    // whenever its type value is not "0", including when the value is missing.
                    privacyKey = current.Request["password2"];
                    if (current.Request["authtype"] != "0" && Encoding.UTF8.GetBytes(password).Length < 8)
                    {
                        throw new CustomException("Password must be at least 8 bytes");
                    }
                    if (current.Request["privacytype"] != "0" && Encoding.UTF8.GetBytes((string)privacyKey).Length < 8)
                    {
                        throw new CustomException("Encryption key must be at least 8 bytes");
                    }
                    // An empty privacy key is stored as an empty string, unencrypted.
                    if (privacyKey.ToString() != "")
                    {
                        privacyKey = credentialEncryption.Encrypt(privacyKey.ToString());
                    }
                }
                if (credType == 3)
                {
                    typeName = "SSH";
                }
                if (credType == 4)
                {
                    typeName = "VMware";
                }
                if (credType == 6)
                {
                    typeName = "SSHCertificate";
                    // sshKey must be posted for type 6, because Trim on a missing value throws.
                    sshCredential = current.Request["sshKey"].Trim();
                    // An empty key is allowed and stored as an empty string. A non-empty key must
                    // be longer than 15 characters and must start and end with five dashes, as PEM
                    // armour lines do. It is then stored encrypted.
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
                // The short INSERT leaves Password out when the masked "*****" value is posted.
                // The @password parameter is still passed but is not referenced.
                string sqlString = "INSERT INTO tsyscredentials(Username, Credname, Blank,CredType,Flags,Password2,SSHKey,KeyHash) VALUES(@login,@name,@blank,@type,@flags,@pw2,@sshCredential,@hash) ";
                if (password != "*****")
                {
                    sqlString = "INSERT INTO tsyscredentials(Username, Credname, Blank, Password,CredType,Flags,Password2,SSHKey,KeyHash) VALUES(@login,@name,@blank, @password,@type,@flags,@pw2,@sshCredential,@hash) ";
                }
                if (password != "")
                {
                    // Encryption runs after the statement is chosen, so the "*****" test above
                    // sees the raw text.
                    password = credentialEncryption.Encrypt(password);
                }
                var dbparameter = new[]
                {
                    Database.NewDBParameter("@login", login),
                    Database.NewDBParameter("@name", credName),
                    Database.NewDBParameter("@password", password),
                    Database.NewDBParameter("@blank", blank),
                    Database.NewDBParameter("@type", credType),
                    Database.NewDBParameter("@flags", flags),
                    Database.NewDBParameter("@pw2", privacyKey),
                    Database.NewDBParameter("@sshCredential", sshCredential),
                    Database.NewDBParameter("@hash", keyHash.HasValue ? ((object)keyHash) : DBNull.Value)
                };
                // ExecuteInsert returns the generated CredID through the out parameter; it becomes
                // the first value of the client row.
                Database.ExecuteInsert(sqlString, out int credId, dbparameter);
                jsonreturnObject.AddedRows.Add(new[]
                {
                    credId.ToString(),
                    typeName,
                    credName,
                    login
                });
                AuditLog.Add(2, "Added credential: '" + credName + "'(Credentials)", User.Current());
            }
            catch (SqlException ex)
            {
                jsonreturnObject.Error = true;
                // This method checks the SQL error number in Errors[0] rather than the ErrorCode
                // that Load uses; numbers 2601 and 2627 give the duplicate-name text.
                if (ex.Errors[0].Number == 2601 || ex.Errors[0].Number == 2627)
                {
                    jsonreturnObject.Emsg = "This Credential name already exists! \n Please enter a unique credential name.";
                }
                else
                {
                    jsonreturnObject.Emsg = ex.ErrorCode + ": " + ex.Message;
                }
            }
            catch (SqlCeException sqlCeEx)
            {
                jsonreturnObject.Error = true;
                // For SQL Server Compact, native error 25016 is treated as the duplicate-name
                // case.
                if (sqlCeEx.Errors[0].NativeError == 25016)
                {
                    jsonreturnObject.Emsg = "This Credential name already exists! \n Please enter a unique credential name.";
                }
                else
                {
                    jsonreturnObject.Emsg = sqlCeEx.ErrorCode + ": " + sqlCeEx.Message;
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(ex, "");
                }
                jsonreturnObject.Error = true;
                jsonreturnObject.Emsg = ex.Message;
            }
        }

        /// <summary>
        /// Deletes one credential by id, first reading its name for the audit entry, and writes its
        /// own JSON. It issues no delete on the mapping tables. Errors are caught and returned in
        /// Emsg, logging all but CustomException.
        /// </summary>
        private static void DelCred()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext current = HttpContext.Current;
            var jsreturnObject = new JsReturnObject();
            try
            {
                int credId = int.Parse(current.Request["id"]);
                string cmdText = "Select credname from tsyscredentials WHERE CredID=@id";
                var dbparameter = new[]
                {
                    Database.NewDBParameter("@id", credId)
                };
                var credName = (string)Database.ExecuteScalar(cmdText, dbparameter);
                string cmdText2 = "DELETE FROM tsyscredentials WHERE CredID=@id";
                var dbparameter2 = new[]
                {
                    Database.NewDBParameter("@id", credId)
                };
                Database.ExecuteNonQuery(cmdText2, dbparameter2);
                AuditLog.Add(3, "Deleted credential: '" + credName + "'(Credentials)", User.Current());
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

        /// <summary>
        /// Updates one credential whose id comes from the query string. The UPDATE is built column
        /// by column, so a field posted as "*****" keeps its stored value. credtype arrives as text
        /// and is compared as a string. The row sent back is [name, login, changed flag, type
        /// name].
        /// </summary>
        private static void AlterCred(ref JsReturnObject jsonReturnObject)
        {
            HttpContext current = HttpContext.Current;
            int credId = int.Parse(current.Request.QueryString["id"]);
            // As in Newcred, a missing login becomes the fixed SNMP text.
            string login = current.Request["login"] ?? "SNMP Community String";
            login = login.Trim();
            string credName = current.Request["name"];
            string password = current.Request["password"];
            string privacyKey = "";
            string credType = current.Request["credtype"];
            string sshCredential = "";
            int flags = 0;
            string typeName = "SNMP(v1/v2)";
            bool passwordChanged = false;
            bool privacyKeyChanged = false;
            CredentialCipher credentialEncryption = ((CredentialEncryption)current.Application["CredentialEncryption"]).GetCredentialEncryption();
            int? keyHash = ((CredentialEncryption)current.Application["CredentialEncryption"]).credentialEncryptionHash;
            // Username, Credname and KeyHash are always rewritten. Each later fragment begins with
            // a comma, so appended columns only extend the SET list, and WHERE is added last.
            string sqlString = "UPDATE tsyscredentials SET Username=@login, Credname=@name, KeyHash=@hash ";
            if (password != "*****")
            {
                sqlString += ", Password=@password ";
            }
            // An empty password sets Blank=1; a non-empty password leaves Blank as stored.
            if (password == "")
            {
                sqlString += ", Blank=1 ";
            }
            if (password != "*****")
            {
                passwordChanged = true;
            }
            if (credType == "6")
            {
                // A posted "*****" keeps the stored key. Any other value must start and end with
                // five dashes; it is then encrypted and SSHKey is added to the statement.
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
                typeName = "SSHCertificate";
            }
            if (privacyKey != "*****" || credType != "5")
            {
                privacyKeyChanged = true;
            }
            // For SNMP v3, Flags is always rewritten and Password2 only when not "*****". The
            // byte-length checks skip masked values.
            if (credType == "5")
            {
                sqlString += ", Flags=@flags ";
                privacyKey = current.Request["password2"];
                if (current.Request["authtype"] != "0" && Encoding.UTF8.GetBytes(password).Length < 8 && password != "*****")
                {
                    throw new CustomException("Password must be at least 8 bytes");
                }
                if (current.Request["privacytype"] != "0" && Encoding.UTF8.GetBytes(privacyKey).Length < 8 && privacyKey != "*****")
                {
                    throw new CustomException("Encryption key must be at least 8 bytes");
                }
                if (privacyKey != "*****")
                {
                    sqlString += ", Password2=@pw2 ";
                }
                if (privacyKey != "")
                {
                    privacyKey = credentialEncryption.Encrypt(privacyKey);
                }
                // Computes flags arithmetically as authtype + privacytype*16. Example: authtype 1
                // with privacytype 5 gives 1 + 80 = 81, the same value Newcred's switch builds. A
                // missing or non-numeric value throws FormatException.
                flags += int.Parse(current.Request["authtype"]) + int.Parse(current.Request["privacytype"]) * 16;
                typeName = "SNMP(v3)";
            }
            else if (credType == "2")
            {
                sqlString += ", Flags=@flags ";
                int useSnmp1 = (current.Request["usesnmp1"] == null) ? 0 : ((current.Request["usesnmp1"] == "on") ? 1 : 0);
                int useSnmp2 = (current.Request["usesnmp2"] == null) ? 0 : ((current.Request["usesnmp2"] == "on") ? 1 : 0);
                if (useSnmp1 == 1 && useSnmp2 == 0)
                {
                    flags = 1;
                    typeName = "SNMP(v1)";
                }
                else if (useSnmp1 == 0 && useSnmp2 == 1)
                {
                    flags = 2;
                    typeName = "SNMP(v2)";
                }
            }
            else if (credType == "1")
            {
                // With an unchanged password the login is not validated. A bare name with neither
                // a backslash nor "@" gets the ".\" prefix: "admin" becomes ".\admin", while
                // "corp\admin" and "admin@corp" stay as typed.
                if (password != "*****")
                {
                    string validatedLogin = "";
                    UserValidator.CredentialStatus credentialStatus = UserValidator.ValidateCredentials(login, password, ref validatedLogin);
                    login = validatedLogin;
                    if (credentialStatus == UserValidator.CredentialStatus.LoginFailure)
                    {
                        throw new CustomException("Password is not correct for this username.");
                    }
                }
                else
                {
                    string[] atParts = login.Split("@".ToCharArray());
                    string[] backslashParts = login.Split("\\".ToCharArray());
                    if (backslashParts.Length < 2 && atParts.Length < 2)
                    {
                        login = ".\\" + login;
                    }
                }
                typeName = "Windows";
            }
            if (credType == "3")
            {
                typeName = "SSH";
            }
            if (credType == "4")
            {
                typeName = "VMware";
            }
            sqlString += " WHERE CredID=@id";
            // Runs after the WHERE clause is appended. "*****" is encrypted too, but in that case
            // the statement contains no @password.
            if (password != "")
            {
                password = credentialEncryption.Encrypt(password);
            }
            // All parameters are passed every time, whether or not the built SQL names them.
            var dbparameter = new[]
            {
                Database.NewDBParameter("@id", credId),
                Database.NewDBParameter("@login", login),
                Database.NewDBParameter("@name", credName),
                Database.NewDBParameter("@password", password),
                Database.NewDBParameter("@flags", flags),
                Database.NewDBParameter("@pw2", privacyKey),
                Database.NewDBParameter("@SSHKey", sshCredential),
                Database.NewDBParameter("@hash", keyHash.HasValue ? ((object)keyHash) : DBNull.Value)
            };
            Database.ExecuteNonQuery(sqlString, dbparameter);
            // Because privacyKey is still empty when privacyKeyChanged is set, the third value is
            // "1" exactly when the password was not "*****".
            jsonReturnObject.AddedRows.Add(new[]
            {
                credName,
                login,
                (passwordChanged && privacyKeyChanged) ? "1" : "0",
                typeName
            });
            AuditLog.Add(1, "Altered credential: '" + credName + "'. (Credentials)", User.Current());
        }

        private static void AlterGlobal(ref JsReturnObject jsonReturnObject)
        {
            HttpContext current = HttpContext.Current;
            string login = current.Request.Form["login"];
            string validatedLogin = login;
            string password = current.Request.Form["password1"];
            bool passwordChanged = false;
            CredentialCipher credentialEncryption = ((CredentialEncryption)current.Application["CredentialEncryption"]).GetCredentialEncryption();
            int? keyHash = ((CredentialEncryption)current.Application["CredentialEncryption"]).credentialEncryptionHash;
            string sqlString = "";
            string credType = "";
            string credTypeName;
            // ToLower needs id to be present; a missing id throws here.
            if ((credTypeName = current.Request.QueryString["id"].ToLower()) != null)
            {
                switch (credTypeName)
                {
                    case "windows":
                        sqlString = "UPDATE TsysCredentials SET Username = @p1";
                        // A new Windows password is validated, and the login returned by the
                        // validator is stored along with the new key hash.
                        if (password != "*****")
                        {
                            sqlString += ", Password = @p2, KeyHash=@hash";
                            passwordChanged = true;
                            UserValidator.CredentialStatus credentialStatus = UserValidator.ValidateCredentials(login, current.Request.Form["password1"], ref validatedLogin);
                            login = validatedLogin;
                            if (credentialStatus == UserValidator.CredentialStatus.LoginFailure)
                            {
                                throw new CustomException("Password is not correct for this username.");
                            }
                        }
                        else
                        {
                            // With the password unchanged, a login lacking both "\" and "@" is
                            // replaced by the username already stored on the global Windows row.
                            // Rows[0] throws if that row is absent.
                            string[] enteredAtParts = login.Split("@".ToCharArray());
                            string[] enteredBackslashParts = login.Split("\\".ToCharArray());
                            if (enteredBackslashParts.Length < 2 && enteredAtParts.Length < 2)
                            {
                                DataRow dataRow = Database.ExecuteDataset("select username from tsyscredentials where globalkey=1 and credtype=1", new IDbDataParameter[0]).Rows[0];
                                login = dataRow["username"].ToString();
                            }
                        }
                        // Checked again after validation, so a validated login that still has no
                        // "\" or "@" also falls back to the stored username.
                        string[] atParts = login.Split("@".ToCharArray());
                        string[] backslashParts = login.Split("\\".ToCharArray());
                        if (backslashParts.Length < 2 && atParts.Length < 2)
                        {
                            DataRow dataRow = Database.ExecuteDataset("select username from tsyscredentials where globalkey=1 and credtype=1", new IDbDataParameter[0]).Rows[0];
                            login = dataRow["username"].ToString();
                        }
                        credType = "1";
                        break;
                    case "snmp":
                        sqlString = "select * from TsysConfig";
                        credType = "2";
                        if (password != "*****")
                        {
                            // For SNMP only the password (the community string shown by
                            // EditglobalJS) and the key hash are written; Username is not in the
                            // statement.
                            sqlString = "UPDATE TsysCredentials SET Password=@p2, KeyHash=@hash ";
                            passwordChanged = true;
                        }
                        break;
                    case "ssh":
                        sqlString = "UPDATE TsysCredentials SET Username=@p1, KeyHash=@hash ";
                        credType = "3";
                        if (password != "*****")
                        {
                            sqlString += ", Password = @p2 ";
                            passwordChanged = true;
                        }
                        break;
                    case "vmware":
                        sqlString = "UPDATE TsysCredentials SET Username = @p1, KeyHash=@hash";
                        credType = "4";
                        if (password != "*****")
                        {
                            sqlString += ", Password = @p2 ";
                            passwordChanged = true;
                        }
                        break;
                }
            }
            // Tests the raw form value, so "*****" is encrypted as well; the result is used only
            // when the SQL contains @p2.
            if (current.Request.Form["password1"] != "")
            {
                password = credentialEncryption.Encrypt(password);
            }
            // Every branch depends on this suffix, which limits the update to the global row of
            // the chosen type.
            sqlString += " WHERE CredType=@p3 and GlobalKey = 1";
            var dbparameter = new[]
            {
                Database.NewDBParameter("@p1", login),
                Database.NewDBParameter("@p2", password),
                Database.NewDBParameter("@p3", credType),
                Database.NewDBParameter("@hash", keyHash.HasValue ? ((object)keyHash) : DBNull.Value)
            };
            Database.ExecuteNonQuery(sqlString, dbparameter);
            jsonReturnObject.AddedRows.Add(new[]
            {
                login,
                passwordChanged ? "1" : "0"
            });
            AuditLog.Add(1, "Altered global credential. (Credentials)", User.Current());
        }

        /// <summary>
        /// Prefills the global edit form on a plain request. The login box gets the URL-decoded
        /// logins query value. For SNMP the login label and box are hidden, the box holds
        /// "Community", and the password label reads "Community:".
        /// </summary>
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

        /// <summary>
        /// Maps a type code to its display name. It accepts any object whose ToString gives "1" to
        /// "6", so both ints and strings work. Unknown codes return a red HTML "error" span, which
        /// callers place into JSON rows as is. A null argument throws in ToString.
        /// </summary>
        public static string GetType(object type)
        {
            string credType = type.ToString();
            if (credType != null)
            {
                if (credType == "1")
                {
                    return "Windows";
                }
                if (credType == "2")
                {
                    return "SNMP(v1/v2)";
                }
                if (credType == "3")
                {
                    return "SSH";
                }
                if (credType == "4")
                {
                    return "VMware";
                }
                if (credType == "5")
                {
                    return "SNMP(v3)";
                }
                if (credType == "6")
                {
                    return "SSH  Certificate";
                }
            }
            return "<span style='color: rgb(255, 0, 0);'>error</span>";
        }

        /// <summary>
        /// Backs the credential picker. On a plain request it returns the non-global credentials
        /// that can be added. On a postback with name and password it creates one through
        /// Newcredgrid. Any other postback links the selected ids to the mapping and writes JSON.
        /// Postbacks return an empty table.
        /// </summary>
        public static DataTable SelectLoad(object sender, EventArgs e)
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext current = HttpContext.Current;
            string listType = current.Request.QueryString["type"];
            string mappingType = current.Request["mtype"];
            var jsreturnObject = new JsReturnObject();
            var dataTable = new DataTable();
            if (!page.IsPostBack)
            {
                // Branch order matters. The Windows-computer list comes first and ignores new. The
                // next three need new other than "1", and the last two handle new = "1". Example:
                // type=iprange&new=1 skips the range branch and lists every non-global credential.
                if (listType == "uniquewin" || (listType == "mapping" && mappingType == "windows"))
                {
                    // This list is not filtered by existing mappings, because saving replaces that
                    // computer's whole credential set.
                    dataTable = Database.ExecuteDataset("SELECT Username,CredID,Credname,Credtype FROM tsysCredentials WHERE Credtype=1 AND GlobalKey = 0");
                }
                else if (current.Request.QueryString["new"] != "1" && (listType == "Windows" || (listType == "mapping" && mappingType == "dom")))
                {
                    // Offers only Windows credentials not yet mapped to the domain named by id.
                    dataTable = Database.ExecuteDataset("SELECT Username,CredID,Credname,Credtype FROM tsysCredentials WHERE Credtype=1 AND CredID NOT IN (SELECT CredID FROM tsysDomainCredentials WHERE DomainName=@p1) AND GlobalKey = 0", new IDbDataParameter[]
                    {
                        Database.NewDBParameter("@p1", current.Request.QueryString["id"])
                    });
                }
                else if (current.Request.QueryString["new"] != "1" && (listType == "iprange" || (listType == "mapping" && mappingType.Replace(" ", "") == "ipr")))
                {
                    // IP-range lists include all non-global types, minus those already on the
                    // range.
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
                    var serializer = new JavaScriptSerializer();
                    // selected is a JSON array. Each element is cast to string in the loop below,
                    // so ids must be sent as strings, e.g. ["12","15"]; a numeric element fails
                    // the cast.
                    var selectedIds = (Array)serializer.Deserialize(current.Request["selected"], typeof(object[]));
                    string mappingId = current.Request.QueryString["id"];
                    // Inserted mappings get priorities starting at 500, one higher per insert that
                    // uses one: three picks get 500, 501 and 502. Windows-computer inserts store
                    // no priority.
                    int priority = 500;
                    if (current.Request["new"] == "1")
                    {
                        // For a new mapping, the key comes from newID instead of the query id.
                        mappingId = current.Request["newID"];
                    }
                    // Only the exact string "False" gives 0; a missing value counts as a workgroup
                    // (1).
                    int isWorkgroup = (current.Request["isworkgroup"] == "False") ? 0 : 1;
                    if (listType == "uniquewin" || (listType == "mapping" && mappingType == "windows"))
                    {
                        // Windows-computer selections replace the whole set. Existing rows for the
                        // computer, matched case-insensitively, are deleted before the picks are
                        // inserted.
                        string cmdText = "DELETE FROM tsysUniqueWindowsCredentials WHERE LOWER(AssetUnique)=LOWER(@p1)";
                        var dbparameter = new[]
                        {
                            Database.NewDBParameter("@p1", mappingId)
                        };
                        Database.ExecuteNonQuery(cmdText, dbparameter);
                    }
                    else
                    {
                        if (listType == "Windows" || (listType == "mapping" && mappingType == "dom"))
                        {
                            // If a domain mapping with the same name in different letter case
                            // exists, its stored spelling is reused, so new rows join that
                            // mapping.
                            string cmdText2 = "SELECT DomainName FROM tsysDomainCredentials WHERE LOWER(DomainName) = LOWER(@p1)";
                            var dbparameter2 = new[]
                            {
                                Database.NewDBParameter("@p1", mappingId)
                            };
                            var domainTable = Database.ExecuteDataset(cmdText2, dbparameter2);
                            if (domainTable.Rows.Count > 0)
                            {
                                mappingId = domainTable.Rows[0][0].ToString();
                            }
                        }
                    }
                    foreach (string selectedId in selectedIds)
                    {
                        int credId = int.Parse(selectedId);
                        if (listType == "Windows" || (listType == "mapping" && mappingType == "dom"))
                        {
                            string cmdText3 = "INSERT INTO tsysDomainCredentials(DomainName, CredID, Priority, IsWorkgroup) values(@p1,@p2,@p3,@p4)";
                            var dbparameter3 = new[]
                            {
                                Database.NewDBParameter("@p1", mappingId),
                                Database.NewDBParameter("@p2", credId),
                                Database.NewDBParameter("@p3", priority++),
                                Database.NewDBParameter("@p4", isWorkgroup)
                            };
                            Database.ExecuteNonQuery(cmdText3, dbparameter3);
                        }
                        else
                        {
                            if (listType == "iprange" || (listType == "mapping" && mappingType == "ipr"))
                            {
                                string cmdText4 = "INSERT INTO tsysIPRangeCredentials(IprangeID, CredID, Priority) values(@p1,@p2,@p3)";
                                var dbparameter4 = new[]
                                {
                                    Database.NewDBParameter("@p1", current.Request["iprangeselect"] ?? mappingId),
                                    Database.NewDBParameter("@p2", credId),
                                    Database.NewDBParameter("@p3", priority++)
                                };
                                Database.ExecuteNonQuery(cmdText4, dbparameter4);
                            }
                            else
                            {
                                if (listType == "uniquewin" || (listType == "mapping" && mappingType == "windows"))
                                {
                                    string cmdText5 = "INSERT INTO tsysUniqueWindowsCredentials(AssetUnique, CredID) values(@p1,@p2)";
                                    var dbparameter5 = new[]
                                    {
                                        Database.NewDBParameter("@p1", mappingId),
                                        Database.NewDBParameter("@p2", credId)
                                    };
                                    Database.ExecuteNonQuery(cmdText5, dbparameter5);
                                }
                                else
                                {
                                    string cmdText6 = "INSERT INTO tsysUniqueIPCredentials(IpAddress, CredID, Priority) values(@p1,@p2,@p3)";
                                    var dbparameter6 = new[]
                                    {
                                        Database.NewDBParameter("@p1", mappingId),
                                        Database.NewDBParameter("@p2", credId),
                                        Database.NewDBParameter("@p3", priority++)
                                    };
                                    Database.ExecuteNonQuery(cmdText6, dbparameter6);
                                }
                            }
                        }
                        // Reads back the name and type for the client row; Rows[0] throws if the
                        // credential does not exist.
                        string cmdText7 = "SELECT Credname,CredType FROM tsysCredentials WHERE CredID=@p1";
                        var dbparameter7 = new[]
                        {
                            Database.NewDBParameter("@p1", credId)
                        };
                        var credTable = Database.ExecuteDataset(cmdText7, dbparameter7);
                        // Mapping lists get six values: id, type name, credential name, mapping
                        // key, mapping kind label, and display text, which for IP ranges is the
                        // posted iprangetext. Other lists get four.
                        if (listType == "mapping")
                        {
                            string mappingTypeName = "IP Address";
                            switch (mappingType)
                            {
                                case "windows":
                                    mappingTypeName = "Windows Computer";
                                    break;
                                case "ipr":
                                    mappingTypeName = "IP Range";
                                    break;
                                case "dom":
                                    mappingTypeName = "Workgroup or Domain";
                                    break;
                            }
                            jsreturnObject.AddedRows.Add(new[]
                            {
                                credId.ToString(),
                                GetType(credTable.Rows[0]["CredType"].ToString()),
                                credTable.Rows[0]["Credname"].ToString(),
                                mappingId,
                                mappingTypeName,
                                (mappingType == "ipr") ? current.Request["iprangetext"] : mappingId
                            });
                            // Written once per selected credential. Request lookups ignore case,
                            // so "newid" also finds a field posted as newID.
                            AuditLog.Add(2, "Added new mapping with name '" + current.Request["newid"] + "'. (Credential mapping)", User.Current());
                        }
                        else
                        {
                            jsreturnObject.AddedRows.Add(new[]
                            {
                                credId.ToString(),
                                GetType(credTable.Rows[0]["CredType"].ToString()),
                                credTable.Rows[0]["Credname"].ToString(),
                                mappingId
                            });
                        }
                    }
                    // The timestamp and JSON follow only when every insert succeeded; a failure
                    // midway leaves earlier inserts in place and reports the error.
                    Database.ExecuteDataset("UPDATE tsysupdate SET Credentials=getdate() WHERE Config=1");
                    page.Response.Write(jsreturnObject.GetJson());
                }
                catch (SqlException ex)
                {
                    string keyName = "";
                    // Chooses the label for the duplicate message from the list kind.
                    // Request["type"] is read here, which returns the query string value before
                    // any form value.
                    if (current.Request["type"] == "uniquewin" || (listType == "mapping" && mappingType == "windows"))
                    {
                        keyName = "Computer netbios name";
                    }
                    else
                    {
                        if (current.Request["type"] == "Windows" || (listType == "mapping" && mappingType.Replace("\\", "") == "dom"))
                        {
                            keyName = "Domain/Workgroup";
                        }
                        else
                        {
                            if (listType == "iprange" || (listType == "mapping" && mappingType.Replace(" ", "") == "ipr"))
                            {
                                keyName = "IP range + credential";
                            }
                            else
                            {
                                keyName = "IP address + credential";
                            }
                        }
                    }
                    jsreturnObject.Error = true;
                    // As in Load, only this exact ErrorCode gets the duplicate text.
                    if (ex.ErrorCode == -2146232060)
                    {
                        jsreturnObject.Emsg = "This " + keyName + " already exists! \n Please enter a unique " + keyName + ".";
                    }
                    else
                    {
                        jsreturnObject.Emsg = ex.ErrorCode + ": " + ex.Message;
                    }
                    page.Response.Write(jsreturnObject.GetJson());
                }
                catch (SqlCeException sqlCeEx)
                {
                    string keyName = "";
                    if (current.Request["type"] == "uniquewin" || (listType == "mapping" && mappingType == "windows"))
                    {
                        keyName = "Computer netbios name";
                    }
                    else
                    {
                        if (current.Request["type"] == "Windows" || (listType == "mapping" && mappingType.Replace("\\", "") == "dom"))
                        {
                            keyName = "Domain/Workgroup";
                        }
                        else
                        {
                            if (listType == "iprange" || (listType == "mapping" && mappingType.Replace(" ", "") == "ipr"))
                            {
                                keyName = "IP range + credential";
                            }
                            else
                            {
                                keyName = "IP address + credential";
                            }
                        }
                    }
                    jsreturnObject.Error = true;
                    if (sqlCeEx.ErrorCode == -2147467259)
                    {
                        jsreturnObject.Emsg = "This " + keyName + " already exists! \n Please enter a unique " + keyName + ".";
                    }
                    else
                    {
                        jsreturnObject.Emsg = sqlCeEx.ErrorCode + ": " + sqlCeEx.Message;
                    }
                    page.Response.Write(jsreturnObject.GetJson());
                }
                catch (Exception ex)
                {
                    // Also catches a failed JSON parse or a non-string element in selected,
                    // reporting its message.
                    if (ex.GetType() != typeof(CustomException))
                    {
                        ErrorLogging.LogToFile(ex, "");
                    }
                    jsreturnObject.Error = true;
                    jsreturnObject.Emsg = ex.Message;
                    page.Response.Write(jsreturnObject.GetJson());
                }
            }
            return dataTable;
        }

        /// <summary>
        /// Creates a credential from the picker's inline form. Depending on the list type, it then
        /// links the credential at priority 500 to the domain (IsWorkgroup 0), the IP address, or
        /// the Windows computer given by id or newID. Only name, login, password and type are
        /// stored. Emsg is set to "new credential" and the row [id, type name, name, login, mapping
        /// key] is added.
        /// </summary>
        private static void Newcredgrid(ref JsReturnObject jsonReturnObject)
        {
            HttpContext current = HttpContext.Current;
            try
            {
                CredentialCipher credentialEncryption = ((CredentialEncryption)current.Application["CredentialEncryption"]).GetCredentialEncryption();
                int? keyHash = ((CredentialEncryption)current.Application["CredentialEncryption"]).credentialEncryptionHash;
                string userName = current.Request["login"] ?? "SNMP Community String";
                string cName = current.Request["name"];
                string password = current.Request["password"];
                string mappingId = "";
                int credType = 1;
                // The credential type is read from the form only. Request["type"] below returns
                // the query string value first, which is the list type.
                if (current.Request.Form["type"] != null)
                {
                    credType = int.Parse(current.Request.Form["type"]);
                }
                int blank = 0;
                if (password == "")
                {
                    blank = 1;
                }

                string sqlInsertCommand = "INSERT INTO tsyscredentials(Username, Credname, Blank,CredType) VALUES(@login,@name,@blank,@type) ";
                // When "*****" is posted, the short INSERT also leaves KeyHash out.
                if (password != "*****")
                {
                    sqlInsertCommand = "INSERT INTO tsyscredentials(Username, Credname, Blank, Password,CredType,KeyHash) VALUES(@login,@name,@blank, @password,@type,@hash) ";
                }
                if (password != "")
                {
                    password = credentialEncryption.Encrypt(password);
                }
                var dbparameter = new[]
                {
                    Database.NewDBParameter("@login", userName),
                    Database.NewDBParameter("@name", cName),
                    Database.NewDBParameter("@password", password),
                    Database.NewDBParameter("@blank", blank),
                    Database.NewDBParameter("@type", credType),
                    Database.NewDBParameter("@hash", keyHash.HasValue ? ((object)keyHash) : DBNull.Value)
                };
                Database.ExecuteInsert(sqlInsertCommand, out int credId, dbparameter);

                // An unrecognized list type, such as iprange, inserts the credential with no
                // mapping and returns an empty mapping key.
                mappingId = "";
                if (current.Request["type"] == "Windows")
                {
                    // id takes precedence over newID as the mapping key.
                    mappingId = (current.Request["id"] ?? current.Request["newID"]);
                    string cmdText = "INSERT INTO tsysDomainCredentials(DomainName, CredID, Priority, IsWorkgroup) values(@p1,@p2,@p3,@p4)";
                    var dbparameter2 = new[]
                    {
                        Database.NewDBParameter("@p1", mappingId),
                        Database.NewDBParameter("@p2", credId),
                        Database.NewDBParameter("@p3", 500),
                        Database.NewDBParameter("@p4", 0)
                    };
                    Database.ExecuteNonQuery(cmdText, dbparameter2);
                }
                else if (current.Request["type"] == "All")
                {
                    mappingId = (current.Request["id"] ?? current.Request["newID"]);
                    string cmdText2 = "INSERT INTO tsysuniqueipcredentials(IPAddress, CredID, Priority) values(@p1,@p2,@p3)";
                    var dbparameter3 = new[]
                    {
                        Database.NewDBParameter("@p1", mappingId),
                        Database.NewDBParameter("@p2", credId),
                        Database.NewDBParameter("@p3", 500)
                    };
                    Database.ExecuteNonQuery(cmdText2, dbparameter3);
                }
                else if (current.Request["type"] == "uniquewin")
                {
                    mappingId = (current.Request["id"] ?? current.Request["newID"]);
                    string cmdText3 = "INSERT INTO tsysUniqueWindowsCredentials(AssetUnique, CredID) values(@p1,@p2)";
                    var dbparameter4 = new[]
                    {
                        Database.NewDBParameter("@p1", mappingId),
                        Database.NewDBParameter("@p2", credId)
                    };
                    Database.ExecuteNonQuery(cmdText3, dbparameter4);
                }
                jsonReturnObject.Emsg = "new credential";
                jsonReturnObject.AddedRows.Add(new[]
                {
                    credId.ToString(),
                    GetType(credType),
                    cName,
                    userName,
                    mappingId
                });
            }
            catch (SqlException ex)
            {
                string keyName = "";
                if (current.Request["type"] == "Windows")
                {
                    keyName = "Domain/Workgroup";
                }
                else
                {
                    keyName = "IP address";
                }
                jsonReturnObject.Error = true;
                // Same error-number test as Newcred, with the label chosen from the list type.
                if (ex.Errors[0].Number == 2601 || ex.Errors[0].Number == 2627)
                {
                    jsonReturnObject.Emsg = "This " + keyName + " already exists! \n Please enter a unique " + keyName + ".";
                }
                else
                {
                    jsonReturnObject.Emsg = ex.ErrorCode + ": " + ex.Message;
                }
            }
            catch (SqlCeException sqlCeEx)
            {
                string keyName = "";
                if (current.Request["type"] == "Windows")
                {
                    keyName = "Domain/Workgroup";
                }
                else
                {
                    keyName = "IP address";
                }
                jsonReturnObject.Error = true;
                if (sqlCeEx.Errors[0].NativeError == 25016)
                {
                    jsonReturnObject.Emsg = "This " + keyName + " already exists! \n Please enter a unique " + keyName + ".";
                }
                else
                {
                    jsonReturnObject.Emsg = sqlCeEx.ErrorCode + ": " + sqlCeEx.Message;
                }
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(ex, "");
                }
                jsonReturnObject.Error = true;
                jsonReturnObject.Emsg = ex.Message;
            }
            // Runs even after a caught error, and SelectLoad refreshes the timestamp again
            // afterwards.
            Database.ExecuteDataset("UPDATE tsysupdate SET Credentials=getdate() WHERE Config=1");
        }

        /// <summary>
        /// Deletes a whole mapping identified by the kind label that SelectLoad returns (Workgroup
        /// or Domain, IP Address, IP Range, Windows Computer). Domains, addresses and computers are
        /// matched by the DomainName value and ranges by id. The audit entry is written even when
        /// type is missing or matches none.
        /// </summary>
        private static void PostDelMapping()
        {
            HttpContext current = HttpContext.Current;
            string mappingId = current.Request["id"];
            string mappingName = current.Request["DomainName"];
            string mappingTypeName;
            if ((mappingTypeName = current.Request["type"]) != null)
            {
                IDbDataParameter[] domainParameters;
                IDbDataParameter[] ipParameters;
                IDbDataParameter[] ipRangeParameters;
                if (mappingTypeName == "Workgroup or Domain")
                {
                    string cmdText = "DELETE FROM tsysDomainCredentials WHERE DomainName=@p1";
                    domainParameters = new[]
                    {
                        Database.NewDBParameter("@p1", mappingName)
                    };
                    Database.ExecuteNonQuery(cmdText, domainParameters);
                }
                else if (mappingTypeName == "IP Address")
                {
                    string cmdText = "DELETE FROM tsysUniqueIPCredentials WHERE IPAddress=@id";
                    ipParameters = new[]
                    {
                        Database.NewDBParameter("@id", mappingName)
                    };
                    Database.ExecuteNonQuery(cmdText, ipParameters);
                }
                else if (mappingTypeName == "IP Range")
                {
                    string cmdText = "DELETE FROM tsysIPRangeCredentials WHERE IPrangeID = @id";
                    ipRangeParameters = new[]
                    {
                        Database.NewDBParameter("@id", mappingId)
                    };
                    Database.ExecuteNonQuery(cmdText, ipRangeParameters);
                }
                else if (mappingTypeName == "Windows Computer")
                {
                    string cmdText = "DELETE FROM tsysUniqueWindowsCredentials WHERE  AssetUnique=@asun";
                    var dbparameter = new[]
                    {
                        Database.NewDBParameter("@asun", mappingName)
                    };
                    Database.ExecuteNonQuery(cmdText, dbparameter);
                }
            }
            AuditLog.Add(3, "Deleted mapping: '" + mappingId + "'. (Credential mapping)", User.Current());
        }

        /// <summary>
        /// Imports credentials from a CSV uploaded through the FileText control. Columns are name,
        /// username, password and type. SNMP v3 rows add auth, privacy and privacy key; SSH
        /// certificate rows put the key in the eighth column. Each row is validated and inserted on
        /// its own, so failing rows are listed in Emsg while the rest are kept.
        /// </summary>
        private static void ImportCredentials()
        {
            Page page = (Page)HttpContext.Current.Handler;
            FileUpload fileUpload = (FileUpload)page.FindControl("FileText");
            HttpContext current = HttpContext.Current;
            string errorMessage = "";
            var jsonReturnObject = new JsReturnObject();
            // Clears anything already buffered so that this JSON is the only response body.
            current.Response.Clear();
            CredentialCipher credentialEncryption = ((CredentialEncryption)current.Application["CredentialEncryption"]).GetCredentialEncryption();
            int? keyHash = ((CredentialEncryption)current.Application["CredentialEncryption"]).credentialEncryptionHash;
            bool rowFailed = false;
            if (fileUpload.PostedFile != null && fileUpload.PostedFile.ContentLength > 0)
            {
                string extension = Path.GetExtension(fileUpload.FileName).ToLower();
                try
                {
                    // A name not ending in .csv throws a CustomException, which the bare catch
                    // below replaces with the generic could-not-process message.
                    if (extension != ".csv")
                    {
                        errorMessage += "Only file extensions .csv are allowed.";
                        throw new CustomException(errorMessage);
                    }
                    using (Stream inputStream = fileUpload.PostedFile.InputStream)
                    {
                        int importedCount = 0;
                        List<string[]> rows = General.ParseCSV(inputStream, -1);
                        if (rows.Count > 0)
                        {
                            foreach (string[] row in rows)
                            {
                                var addedRow = new string[6];
                                string username = "";
                                string credName = "";
                                string password = "";
                                int credType = 0;
                                int flags = 0;
                                string privacyKey = "";
                                string sshCredential = "";
                                bool blank = false;
                                // Any row whose first three fields are non-empty passes, including
                                // a header row. A header later fails with credType 0 and is
                                // dropped without a report because its first field is "credential
                                // name". Rows with four or fewer fields are skipped by the next
                                // check.
                                if ((row[0].ToLower() != "credential name" && row[1].ToLower() != "username" && row[2].ToLower() != "password") || (row[0].ToLower() != "" && row[1].ToLower() != "" && row[2].ToLower() != ""))
                                {
                                    if (row.Length > 3)
                                    {
                                        try
                                        {
                                            // Type names are compared in lower case. An unknown
                                            // name leaves credType 0, which fails the
                                            // missing-information check below.
                                            switch (row[3].ToLower())
                                            {
                                                case "windows":
                                                    credType = 1;
                                                    break;
                                                case "snmp":
                                                    credType = 2;
                                                    break;
                                                case "ssh":
                                                    credType = 3;
                                                    break;
                                                case "vmware":
                                                    credType = 4;
                                                    break;
                                                case "snmp(v3)":
                                                    credType = 5;
                                                    break;
                                                case "ssh certificate":
                                                    credType = 6;
                                                    break;
                                            }

                                            rowFailed = false;
                                            // SNMP v3 flags from names: md5 1, sha1 2; none 16,
                                            // des 32, aes128 48, aes192 64, aes256 80, tripledes
                                            // 96. Example: sha1 with aes128 gives 50. If neither
                                            // name matches, flags stay 0 and the row is rejected.
                                            if (credType == 5)
                                            {
                                                switch (row[4].ToLower())
                                                {
                                                    case "md5":
                                                        flags++;
                                                        break;
                                                    case "sha1":
                                                        flags += 2;
                                                        break;
                                                }

                                                switch (row[5].ToLower())
                                                {
                                                    case "none":
                                                        flags += 16;
                                                        break;
                                                    case "des":
                                                        flags += 32;
                                                        break;
                                                    case "aes128":
                                                        flags += 48;
                                                        break;
                                                    case "aes192":
                                                        flags += 64;
                                                        break;
                                                    case "aes256":
                                                        flags += 80;
                                                        break;
                                                    case "tripledes":
                                                        flags += 96;
                                                        break;
                                                }

                                                // The privacy key is encrypted whatever it holds,
                                                // including an empty string.
                                                privacyKey = credentialEncryption.Encrypt(row[6]);
                                                if (flags == 0)
                                                {
                                                    throw new CustomException("No flags, or an incorrect number of flags have been set");
                                                }
                                            }
                                            else
                                            {
                                                flags = 0;
                                                privacyKey = "";
                                            }
                                            if (credType == 6)
                                            {
                                                if (row[7] != "")
                                                {
                                                    sshCredential = credentialEncryption.Encrypt(row[7]);
                                                }
                                                else
                                                {
                                                    throw new CustomException("No SSHKey has been provided");
                                                }
                                            }
                                            else
                                            {
                                                // Every type except SSH certificate requires a
                                                // password, so Blank can become true only for
                                                // certificate rows with an empty password.
                                                if (row[2] == "")
                                                {
                                                    throw new CustomException("Password is missing");
                                                }
                                                blank = false;
                                                sshCredential = "";
                                            }
                                            credName = row[0];
                                            username = row[1];
                                            if (row[2] != "")
                                            {
                                                password = credentialEncryption.Encrypt(row[2]);
                                                blank = false;
                                            }
                                            else
                                            {
                                                password = "";
                                                blank = true;
                                            }
                                            // SNMP rows may leave the username empty; every other
                                            // type needs one.
                                            if (credType == 0 || credName == "" || (username == "" && credType != 2))
                                            {
                                                throw new CustomException("Information is missing");
                                            }
                                            // Fills slots 0–2 here and slot 4 with the new id
                                            // after the insert, so the client row is [type name,
                                            // name, username, -, id, -].
                                            addedRow[0] = GetType(credType);
                                            addedRow[1] = credName;
                                            addedRow[2] = username;
                                        }
                                        catch (Exception ex)
                                        {
                                            // The failed row is reported with its HTML-encoded
                                            // name and exception message joined by <br>, after a
                                            // heading added once. Rows named "credential name" are
                                            // left out of the report.
                                            rowFailed = true;
                                            if (row[0].ToLower() != "credential name")
                                            {
                                                if (errorMessage == "")
                                                {
                                                    errorMessage += " Some of the rows in the csv could not be imported! Could be that the key has already been imported, or some information is missing.<br><br> Not Imported Credentials";
                                                }
                                                if (row[0] == "")
                                                {
                                                    errorMessage += "<br> Missing Name";
                                                }
                                                else
                                                {
                                                    errorMessage = errorMessage + "<br>" + HttpUtility.HtmlEncode(row[0]) + "    -     " + HttpUtility.HtmlEncode(ex.Message);
                                                }
                                                jsonReturnObject.Emsg = errorMessage;
                                            }
                                        }
                                        // Only rows whose checks passed are inserted; an insert
                                        // error, such as a duplicate name, is reported the same
                                        // way.
                                        if (!rowFailed)
                                        {
                                            try
                                            {
                                                string cmdText = "INSERT INTO tsysCredentials(Credname,Username,Password,Credtype,Blank, Flags, Password2, SSHKey, KeyHash) VALUES(@p1,@p2,@p3,@p4,@p5,@p6,@p7,@p8,@hash)";
                                                var dbparameter = new[]
                                                {
                                                    Database.NewDBParameter("@p1", credName),
                                                    Database.NewDBParameter("@p2", username),
                                                    Database.NewDBParameter("@p3", password),
                                                    Database.NewDBParameter("@p4", credType),
                                                    Database.NewDBParameter("@p5", blank),
                                                    Database.NewDBParameter("@p6", flags),
                                                    Database.NewDBParameter("@p7", privacyKey),
                                                    Database.NewDBParameter("@p8", sshCredential),
                                                    Database.NewDBParameter("@hash", keyHash.HasValue ? ((object)keyHash) : DBNull.Value)
                                                };
                                                Database.ExecuteInsert(cmdText, out int lastId, dbparameter);
                                                addedRow[4] = lastId.ToString();
                                                jsonReturnObject.AddedRows.Add(addedRow);
                                                importedCount++;
                                            }
                                            catch (Exception ex)
                                            {
                                                if (row[0].ToLower() != "credential name")
                                                {
                                                    if (errorMessage == "")
                                                    {
                                                        errorMessage += " Some of the rows in the csv could not be imported! Could be that the key has already been imported, or some information is missing.<br><br> Not Imported Credentials";
                                                    }
                                                    errorMessage = errorMessage + "<br>" + HttpUtility.HtmlEncode(row[0]) + "      " + HttpUtility.HtmlEncode(ex.Message);
                                                    jsonReturnObject.Emsg = errorMessage;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // If no row was inserted, this throws. Like every exception escaping
                            // here, it is replaced by the generic message below, which also drops
                            // the list of failed rows.
                            if (importedCount == 0)
                            {
                                throw new Exception("There are no valid entries in this file, or the file does not have the correct format");
                            }
                        }
                    }
                    // Written only when processing finished without an escaping exception.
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
                // Reached when no file was posted or the posted file is empty.
                jsonReturnObject.Error = true;
                jsonReturnObject.Emsg = "Filesize has to be between 0Mb and 50MB.";
            }
            current.Response.Write(jsonReturnObject.GetJson());
        }
    }
}
