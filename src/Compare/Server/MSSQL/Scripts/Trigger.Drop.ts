##if defined generatedeleteheaders
-- Drop server trigger <%~name%>
##endif
DROP TRIGGER [<%~name%>] ON ALL SERVER
