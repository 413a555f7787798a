##if defined generatedeleteheaders
-- Drop credential <%~name%>
##endif
DROP CREDENTIAL [<%~name%>]
