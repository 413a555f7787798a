##if defined generatedeleteheaders
-- Drop login <%~name%>
##endif
DROP LOGIN [<%~name%>]
