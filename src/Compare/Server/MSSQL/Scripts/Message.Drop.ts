##remark Drop message <%~name%>
EXEC master.dbo.sp_dropmessage @msgnum = <%#error#%>, @lang = N'all'
