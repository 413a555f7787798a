##remark Drop server trigger <%~name%>
DROP TRIGGER [<%~name%>] ON ALL SERVER
