##if defined generatedeleteheaders
-- Drop endpoint <%~name%>
##endif
DROP ENDPOINT [<%~name%>]
