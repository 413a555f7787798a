##remark Drop endpoint <%~name%>
DROP ENDPOINT [<%~name%>]
