##if defined generatedeleteheaders
-- Drop message <%~name%>
##endif
EXEC master.dbo.sp_dropmessage @msgnum = <%#error#%>, @lang = N'all'
